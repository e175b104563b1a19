/*
 * Labels a grid of groups with its category's readable name. SetTitle does nothing when no label
 * is assigned, while HideTitle needs one to be set.
 */
using static SpaceCraft.DataConfig;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    [RequireComponent(typeof(GridLayoutGroup))]
    public class GroupListGridDisplayer : MonoBehaviour
    {
        public GroupCategory groupCategory;

        public TextMeshProUGUI titleLabel;

        public void HideTitle()
        {
            titleLabel.gameObject.SetActive(value: false);
        }

        public void SetTitle()
        {
            if (titleLabel == null)
            {
                return;
            }
            titleLabel.gameObject.SetActive(value: true);
            titleLabel.text = Readable.GetGroupCategory(groupCategory);
        }
    }
}
