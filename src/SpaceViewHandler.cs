/*
 * Shows or hides the space view and fills it with a requested number of rocket icons. Each icon is
 * a clone of a template, placed at the container origin with a random orientation.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class SpaceViewHandler : MonoBehaviour
    {
        public GameObject mainContainer;
        public GameObject rocketIconTemplate;
        public GameObject rocketIconsContainer;


        // Start is called before the first frame update
        void Start()
        {
            mainContainer.SetActive(false);
        }


        public void SetVisibiltity(bool _show, int _rocketNumber = 0)
        {
            mainContainer.SetActive(_show);

            // Old icons are cleared on every call, including when the view is being hidden.
            GameObjects.DestroyAllChildren(rocketIconsContainer);

            if (!_show)
            {
                return;
            }

            // The template is kept inactive so that only the clones appear, and each clone is
            // activated below.
            rocketIconTemplate.SetActive(false);

            // With _rocketNumber at 0 or below, no icons are created.
            for (int i = 0; i < _rocketNumber; i++)
            {
                GameObject rocketIcon = Instantiate(rocketIconTemplate, rocketIconsContainer.transform);
                rocketIcon.SetActive(true);
                // Random.rotation gives each icon its own orientation, while all of them share the
                // container's origin.
                rocketIcon.transform.rotation = Random.rotation;
                rocketIcon.transform.localPosition = new Vector3(0, 0, 0);
            }

        }
    }
}
