/*
 * Base for one setting row on a world object's UI. It localizes its label at Start and gives
 * subclasses a hook to bind the world object.
 */
using UnityEngine;
using SpaceCraft;
using TMPro;

namespace SpaceCraft
{
    public class UiContainerSetting : MonoBehaviour
    {
        public DataConfig.UiSettingType settingType;
        protected WorldObject relatedWorldObject;
        public string localisationLabelIdentifier;
        public TextMeshProUGUI localisationLabelText;


        public DataConfig.UiSettingType GetSettingType()
        {
            return settingType;
        }


        private void Start()
        {
            // The label is set only once, in Start.
            localisationLabelText.text = Localization.GetLocalizedString(localisationLabelIdentifier);
        }


        /// <summary>
        /// Does nothing here; subclasses such as the on/off container override it to bind the
        /// object and its controls.
        /// </summary>
        public virtual void SetUiSettingWorldObject(WorldObject _relatedWorldObject)
        {

        }
    }

}
