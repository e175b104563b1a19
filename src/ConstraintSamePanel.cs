/*
 * Lets a ghost replace an existing panel of a chosen type. Each LateUpdate restores the panel
 * blanked in the previous frame and casts the aim ray for 15 units. It then snaps the ghost onto
 * the nearest panel of the matching type and switches that panel to WallNull while it is aimed at.
 * ConstructibleGhost.Place reads the aimed panel and sets it to panelSubType, and DestroyGhost
 * calls ResetPreviousAimAtPanel so an abandoned ghost leaves no blank panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class ConstraintSamePanel : BuildConstraint
    {
        public DataConfig.BuildPanelType panelType;
        public DataConfig.BuildPanelSubType panelSubType;

        private PlayerAimController playerAimController;
        private int distanceHitLimit = 15;
        private Panel aimedAtPanel;
        private Panel previousAimedAtPanel;
        /// <summary>
        /// The sub-type the blanked panel had, kept so it can be put back.
        /// </summary>
        private DataConfig.BuildPanelSubType previousAimedAtPanelType;

        private void Start()
        {
            base.Start();
        }

        private void LateUpdate()
        {
            if (gameObject.GetComponent<ConstructibleGhost>() == null)
            {
                return;
            }

            if (playerAimController == null)
            {
                playerAimController = gameObject.GetComponent<ConstructibleGhost>().GetPlayerAimController();
            }

            if (playerAimController != null)
            {
                // Restoring first means that a panel no longer aimed at regains its sub-type, even
                // when nothing is hit this frame.
                ResetPreviousAimAtPanel();
                List<RaycastHit> allHitsUnderMouse = new List<RaycastHit>(Physics.RaycastAll(playerAimController.GetAimRay(), distanceHitLimit));
                // RaycastAll returns hits in no set order, so the closest one is tracked with this
                // start value.
                float minDistance = 1e15f;

                bool found = false;

                foreach (var raycastHit in allHitsUnderMouse)
                {
                    var panelHitted = raycastHit.collider.gameObject.GetComponent<Panel>();
                    if (panelHitted != null
                        && raycastHit.distance < minDistance
                        && panelHitted.GetPanelType() == this.panelType)
                    {
                        aimedAtPanel = panelHitted;
                        found = true;

                        // A closer match found later restores the one blanked earlier in the loop,
                        // so at most one panel stays WallNull.
                        ResetPreviousAimAtPanel();

                        minDistance = raycastHit.distance;
                        this.transform.position = raycastHit.collider.gameObject.transform.position;
                        this.transform.rotation = raycastHit.collider.gameObject.transform.rotation;

                        previousAimedAtPanel = aimedAtPanel;
                        previousAimedAtPanelType = previousAimedAtPanel.GetSubPanelType();
                        previousAimedAtPanel.ChangePanel(DataConfig.BuildPanelSubType.WallNull);
                    }
                }

                // aimedAtPanel is not cleared on a miss, but this flag becomes false.
                isConstraintRespected = found;
            }
        }

        /// <summary>
        /// This is public so ConstructibleGhost can undo the blanking before it destroys the ghost.
        /// </summary>
        public void ResetPreviousAimAtPanel()
        {
            if (previousAimedAtPanel != null)
            {
                previousAimedAtPanel.ChangePanel(previousAimedAtPanelType);
                previousAimedAtPanel = null;
            }
        }

        public Panel GetAimedAtPanel()
        {
            return aimedAtPanel;
        }

        public DataConfig.BuildPanelSubType GetAssociatedSubPanelType()
        {
            return panelSubType;
        }
    }
}
