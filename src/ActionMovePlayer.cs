/*
 * Teleports the active player to a destination object's position while keeping the player's
 * current rotation, and shows a localized cursor hint while the object is hovered.
 */
using UnityEngine;

namespace SpaceCraft
{

    public class ActionMovePlayer : Actionnable
    {
        public GameObject destination;
        public string uiLocalizationCode;

        public override void OnAction()
        {
            if(destination == null)
            {
                // Without a destination, only this component is removed. The game object stays and
                // no longer responds to actions.
                Destroy(this);
                return;
            }
            PlayerMainController playerMainController = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            // The rotation is taken from the player's current transform, so only the position
            // changes.
            playerMainController.SetPlayerPlacement(destination.transform.position, playerMainController.transform.rotation);
            base.OnAction();
        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText(uiLocalizationCode, 0);
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            // The same code used for display, so only this component's hint is cleared.
            hudHandler.CleanCursorTextIfCode(uiLocalizationCode);
            base.OnHoverOut();
        }

        void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode(uiLocalizationCode);
        }
    }
}
