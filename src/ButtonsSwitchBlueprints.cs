/*
 * Button handlers that switch between the biodome and blueprints windows by asking the windows
 * handler to open the matching UI type.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class ButtonsSwitchBlueprints : MonoBehaviour
    {

        public void DisplayBiomass()
        {
            Managers.GetManager<WindowsHandler>().OpenAndReturnUi(DataConfig.UiType.Biodome);
        }

        public void DisplayTerraformation()
        {
            Managers.GetManager<WindowsHandler>().OpenAndReturnUi(DataConfig.UiType.Blueprints);
        }
    }
}
