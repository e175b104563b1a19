/*
 * Prepares an instantiated object as a build ghost and turns it into a real placement. InitGhost
 * stores the group and aim controller, removes particles, colliders and sounds, makes the object
 * kinematic and non-static, and adds the aim and placement-checker components if they are missing.
 * Its constraints read the aim controller through GetPlayerAimController. Place builds only when
 * the GhostPlacementChecker reports a valid position, and any open UI window destroys the ghost.
 */
using static SpaceCraft.DataConfig;
using UnityEngine;


namespace SpaceCraft
{
    public class ConstructibleGhost : MonoBehaviour
    {
        private GroupConstructible groupConstructible;
        private PlayerAimController playerAimController;

        public void InitGhost(GroupConstructible _ghostGroupConstructible, PlayerAimController _playerAimController)
        {
            groupConstructible = _ghostGroupConstructible;
            playerAimController = _playerAimController;
            gameObject.layer = LayerMask.NameToLayer(GameConfig.layerIgnoreRaycast);
            GameObjects.RemoveParticlesOnChildren(gameObject);
            GameObjects.RemoveCollidersOnChildren(gameObject, false);
            GameObjects.SetKinematicOnChildren(gameObject, true);

            if (gameObject.GetComponent<ConstraintOnAim>() == null)
                gameObject.AddComponent<ConstraintOnAim>();

            if (gameObject.GetComponent<GhostPlacementChecker>() == null)
                gameObject.AddComponent<GhostPlacementChecker>();

            gameObject.isStatic = false;

            foreach (var transformChild in gameObject.GetComponentsInChildren<Transform>())
                transformChild.gameObject.isStatic = false;

            foreach (var audioSource in gameObject.GetComponentsInChildren<AudioSource>())
                Destroy(audioSource);
        }

        private void Update()
        {
            if (Managers.GetManager<WindowsHandler>().GetHasUiOpen())
            {
                // The ghost is removed as soon as any UI window is open.
                DestroyGhost();
            }
        }

        public GameObject Place()
        {
            var isPositionned = gameObject.GetComponent<GhostPlacementChecker>().GetPositioningStatus();
            GameObject worldObject = null;

            if (isPositionned)
            {
                // A panel-replacing ghost changes the aimed panel in place instead of creating a
                // new object. Place does not call ResetPreviousAimAtPanel, so the new sub-type is
                // kept.
                var constraintSamePanel = gameObject.GetComponent<ConstraintSamePanel>();
                if (constraintSamePanel != null)
                {
                    var panel = constraintSamePanel.GetAimedAtPanel();

                    panel.ChangePanel(constraintSamePanel.GetAssociatedSubPanelType());
                    
                    // The owning world object's panel ids are refreshed after the sub-type change.
                    panel.GetWorldObjectAssociated().RefreshPanelsId();

                    worldObject = panel.gameObject;
                }
                else
                {
                    worldObject = WorldObjectsHandler.CreateAndInstantiateWorldObject(groupConstructible, gameObject.transform.position, gameObject.transform.rotation);
                }

                // The ghost is destroyed only after a successful placement. Otherwise this returns
                // null and the ghost remains.
                Destroy(gameObject);
            }

            return worldObject;
        }

        public PlayerAimController GetPlayerAimController()
        {
            return playerAimController;
        }

        public void DestroyGhost()
        {
            // This restores any panel the ghost blanked to WallNull before the ghost goes away.
            if (GetComponent<ConstraintSamePanel>() != null)
            {
                GetComponent<ConstraintSamePanel>().ResetPreviousAimAtPanel();
            }
            Destroy(gameObject);
        }
    }
}
