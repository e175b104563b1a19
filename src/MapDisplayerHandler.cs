/*
 * Creates map markers from a prefab under a UI container. Each marker takes the x and z of the
 * world position, and its height is fixed at 900. The handler's own object deactivates itself on
 * Start.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class MapDisplayerHandler : MonoBehaviour
    {
        public GameObject mapMarkerGameObject;

        public GameObject uiContainer;

        private void Start()
        {
            base.gameObject.SetActive(false);
        }

        public void AddMarker(Vector3 _position, Sprite _icon)
        {
            GameObject marker = Object.Instantiate(mapMarkerGameObject, uiContainer.transform);
            marker.transform.position = new Vector3(_position.x, 900f, _position.z);
            marker.GetComponent<MapMarker>().SetIcon(_icon);
        }

        /// <summary>
        /// Toggles only the marker container, not this object.
        /// </summary>
        public void SetVisibility(bool _show)
        {
            uiContainer.SetActive(_show);
        }
    }
}
