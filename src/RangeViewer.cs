using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// A sphere that shows the range of a machine, scaled to that range.
    /// </summary>
    public class RangeViewer : MonoBehaviour
    {
        public void SetRange(float _range)
        {
            transform.localScale = Vector3.one * _range * 2f;
        }

        public void SetDisplayStatus(bool _display)
        {
            gameObject.SetActive(_display);
        }
    }
}
