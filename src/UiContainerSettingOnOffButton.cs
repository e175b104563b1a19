/*
 * Binds on/off buttons to a world object's integer setting: any non-zero value shows as on, and a
 * click stores 1 or 0.
 */
using UnityEngine;

namespace SpaceCraft
{
	public class UiContainerSettingOnOffButton : UiContainerSetting
    {
        public UiOnOffButtons uiOnOffButtons;


        public override void SetUiSettingWorldObject(WorldObject _relatedWorldObject)
        {
            // Each call adds another subscription, so binding the same container twice writes the
            // setting twice per click.
            uiOnOffButtons.uiOnOffButtonsClick += OnClickOnOffButtons;
            relatedWorldObject = _relatedWorldObject;

            // default status
            uiOnOffButtons.SetStatusOfOnOffButtons(relatedWorldObject.GetSetting() != 0);
        }


        void OnClickOnOffButtons(bool _isOn)
        {
            relatedWorldObject.SetSetting(_isOn ? 1 : 0);
        }
    }
}
