using TMPro;
using UnityEngine;

namespace SpaceCraft
{
    public class UpdateObjectBetaText : MonoBehaviour
    {
        [TextArea(10, 100)]
        public string warningText = "";

        // the text is set after a delay, once the dev branch window exists
        void Start()
        {
            // Invoke takes the method name as a string. The 1 s delay lets the dev branch window
            // exist first.
            Invoke("UpdateText", 1f);
        }

        void UpdateText()
        {
            // Inactive children are included, so this works while the window is hidden. Only the
            // first TextMeshProUGUI found gets the text.
            Managers.GetManager<WindowsHandler>().GetWindowViaUiId(DataConfig.UiType.DevBranch).gameObject.GetComponentInChildren<TextMeshProUGUI>(true).text =
                warningText;
        }
    }
}
