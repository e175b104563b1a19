/*
 * Launches the trade rocket of the MachineTradePlatform found in this object's parents, and shows
 * a launch prompt on hover.
 */
using UnityEngine;


namespace SpaceCraft
{
    public class ActionSendTradeRocket : Actionnable
    {
        public MachineTradePlatform machineTradePlatform;

        public override void OnAction()
        {
            // Overwrites any inspector-assigned value with the parent lookup on every action.
            machineTradePlatform = GetComponentInParent<MachineTradePlatform>();
            machineTradePlatform.SendTradeRocket();
            base.OnAction();
        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText("UI_launch_in_space", 0f, "");
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode("UI_launch_in_space");
            base.OnHoverOut();
        }
        private void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode("UI_launch_in_space");
        }
    }


}
