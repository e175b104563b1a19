/*
 * Shows a single group tile inside a container, with optional child rotation and a question-mark
 * overlay.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class GroupLoadingDisplayer : MonoBehaviour
    {
        public GameObject groupDisplayerContainer;

        public GameObject groupDisplayerGameObject;

        public GameObject interoContainer;

        private GroupDisplayer groupDisplayer;

        /// <summary>
        /// Every call turns each child auto-rotation on or off, activates this object, and replaces
        /// the previous tile with a new instance, so GetGroupDisplayer returns the newest one. A
        /// null group still gets a tile, but with a transparent image and no hover panel. The hover
        /// panel shows the description block, and giveMatterBack controls the question mark.
        /// </summary>
        public void SetDisplayLoadingGroup(Group _group, bool _rotate, bool giveMatterBack = false)
        {
            foreach (RectTransformAutoRotate autoRotate in GetComponentsInChildren<RectTransformAutoRotate>())
            {
                autoRotate.enabled = _rotate;
            }
            base.gameObject.SetActive(value: true);
            GameObjects.DestroyAllChildren(groupDisplayerContainer, goActive: false);
            GroupInfosDisplayerBlocksSwitches groupInfosDisplayerBlocksSwitches = new GroupInfosDisplayerBlocksSwitches();
            groupInfosDisplayerBlocksSwitches.showDescription = true;
            GameObject gameObject = Object.Instantiate(groupDisplayerGameObject, groupDisplayerContainer.transform);
            groupDisplayer = gameObject.GetComponent<GroupDisplayer>();
            groupDisplayer.SetGroupAndUpdateDisplay(_group, _greyed: false, _showName: false);
            if (_group != null)
            {
                gameObject.AddComponent<EventHoverShowGroup>().SetHoverGroupEvent(_group, groupInfosDisplayerBlocksSwitches);
            }
            groupDisplayerContainer.SetActive(value: true);
            interoContainer.SetActive(value: false);
            SetShowInterogationPoint(giveMatterBack);
        }

        private void SetShowInterogationPoint(bool _show)
        {
            interoContainer.SetActive(_show);
        }

        /// <summary>
        /// Null until SetDisplayLoadingGroup has run at least once.
        /// </summary>
        public GroupDisplayer GetGroupDisplayer()
        {
            return groupDisplayer;
        }
    }
}
