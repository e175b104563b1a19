/*
 * Snaps a build ghost so that one of its own panels sits against an existing panel. Each
 * LateUpdate first checks the panels hit by the aim ray for a ghost child panel of the same type
 * that faces the opposite way, and moves the ghost there. If none matches, each ghost panel looks
 * for a contiguous panel within 6 units. The snap icon is cleared at the start of each aimed frame
 * and on destroy, and is shown after a snap only while the constraint is respected.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class ConstraintAgainstPanel : BuildConstraint
    {
        private List<Panel> childrenPanels;
        private PlayerAimController playerAimController;
        private int distanceHitLimit = 20;
        private float distanceToForceContigous = 6f;
        private BuilderDisplayer builderDisplayer;
        private void Start()
        {
            isConstraintRespected = true;
            // Child panels are collected once, so panels added to the ghost later are never
            // considered.
            childrenPanels = new List<Panel>(GetComponentsInChildren<Panel>());
            builderDisplayer = Managers.GetManager<DisplayersHandler>().GetBuilderDisplayer();
            base.Start();
        }

        private void LateUpdate()
        {
            // The aim controller is fetched here, not in Start, and is retried each frame until
            // the ghost returns one.
            if (playerAimController == null)
            {
                playerAimController = gameObject.GetComponent<ConstructibleGhost>().GetPlayerAimController();
            }

            if (playerAimController != null)
            {
                builderDisplayer.SetSnapsIconStatus(false);
                // RaycastAll with no layer mask returns every hit within 20 units, not just the
                // nearest, so panels behind other objects are checked too.
                List<RaycastHit> allHitsUnderMouse = new List<RaycastHit>(Physics.RaycastAll(playerAimController.GetAimRay(), distanceHitLimit));

                foreach (var raycastHit in allHitsUnderMouse)
                {
                    Panel panelHitted = raycastHit.collider.gameObject.GetComponent<Panel>();
                    if (panelHitted != null)
                    {
                        Panel panelOfSameTypeUnderMouse = null;
                        foreach (var panel in childrenPanels)
                        {
                            // A match needs the same panel type and rotations about 180 degrees
                            // apart, within 1 degree, so the two panels face each other. If
                            // several ghost panels match, the last one in the list wins.
                            if (panelHitted.GetPanelType() == panel.GetPanelType()
                                && Mathf.Abs(Quaternion.Angle(panelHitted.gameObject.transform.rotation, panel.gameObject.transform.rotation) - 180f) < 1f)
                            {
                                panelOfSameTypeUnderMouse = panel;
                            }
                        }
                        if (panelOfSameTypeUnderMouse != null)
                        {
                            SetGhostPositionAgainstPanels(panelOfSameTypeUnderMouse, panelHitted);
                            // The first hit that gives a match decides the position, and returning
                            // skips the contiguous-panel fallback below.
                            return;
                        }
                    }
                }
            }

            // This fallback runs when nothing under the aim matched. Every ghost panel that has a
            // contiguous panel moves the ghost, so the last such panel in the list sets the final
            // position.
            foreach (var panel in childrenPanels)
            {
                Panel foundContigousPanel = panel.GetContingousPanels(distanceToForceContigous);
                if (foundContigousPanel != null)
                {
                    SetGhostPositionAgainstPanels(panel, foundContigousPanel);
                }
            }
        }

        private void SetGhostPositionAgainstPanels(Panel panelOfGhost, Panel contigousPanel)
        {
            // Centres come from renderer bounds, not transform positions, so the visible middles
            // of the panels are what get aligned.
            Vector3 contingousPosition = GetBoundsOfPanel(contigousPanel.gameObject).center;
            Vector3 panelOfGhostPosition = GetBoundsOfPanel(panelOfGhost.gameObject).center;

            Vector3 rightDecaler = panelOfGhost.gameObject.transform.right * 1;

            // decale is the offset from the ghost root to its own panel centre. Subtracting it
            // from the target centre puts that panel centre on the target, and the ghost is then
            // pushed one unit along its panel's right axis. Example: target centre (10,0,5),
            // offset (2,0,0) and right (1,0,0) give a root at (9,0,5).
            Vector3 decale = panelOfGhostPosition - this.gameObject.transform.position;
            Vector3 panelPosition = contingousPosition - decale + rightDecaler;

            if (contigousPanel.GetPanelType() == DataConfig.BuildPanelType.Floor)
            {
                // Against a floor panel the offset is added instead of subtracted, and the ghost
                // is moved 0.3 units toward negative world Z.
                Vector3 forwardDecaler = new Vector3(0, 0, -(0.3f));
                panelPosition = contingousPosition + decale + forwardDecaler;

                // Only an offset height of exactly 3.5 causes the extra drop of 3.5 * 3 + 1 = 11.5
                // units.
                if (decale.y == 3.5f)
                {
                    panelPosition -= new Vector3(0, decale.y * 3f + 1f, 0);
                }
            }

            this.gameObject.transform.position = panelPosition;

            if (isConstraintRespected)
            {
                builderDisplayer.SetSnapsIconStatus(true);
            }
        }

        private void OnDestroy()
        {
            builderDisplayer.SetSnapsIconStatus(false);
        }

        private Bounds GetBoundsOfPanel(GameObject _gameObject)
        {
            // The bounds start as a zero-size box at the pivot, so the pivot is always inside
            // them. An object with no renderers gets its own position as the centre.
            var bounds = new Bounds(_gameObject.transform.position, new Vector3(0, 0, 0));
            var renderers = _gameObject.GetComponentsInChildren<Renderer>();
            if (renderers.Length > 0)
            {
                foreach (Renderer renderer in renderers)
                {
                    if (renderer.gameObject.GetComponent<IgnoreForPanelBounds>() == null)
                    {
                        bounds.Encapsulate(renderer.bounds);
                    }
                }
            }
            return bounds;
        }
    }
}
