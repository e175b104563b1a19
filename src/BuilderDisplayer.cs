/*
 * Shows or hides the snaps icon on this canvas; the icon starts hidden on Start and appears only
 * when SetSnapsIconStatus receives true.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    [RequireComponent(typeof(Canvas))]
    public class BuilderDisplayer : MonoBehaviour
    {
        public Image snapsIcon;

        private void Start()
        {
            SetSnapsIconStatus(false);
        }

        public void SetSnapsIconStatus(bool _show)
        {
            snapsIcon.gameObject.SetActive(_show);
        }
    }
}
