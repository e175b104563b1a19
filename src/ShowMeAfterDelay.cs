using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// Hides the renderers of its object until the delay has passed, e.g. a crafted object during the craft animation.
    /// </summary>
    public class ShowMeAfterDelay : MonoBehaviour
    {
        public void SetDelay(float _delay)
        {
            SetRenderersEnabled(false);
            Invoke(nameof(Show), _delay);
        }

        private void Show()
        {
            SetRenderersEnabled(true);
            Destroy(this);
        }

        private void SetRenderersEnabled(bool _enabled)
        {
            foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
            {
                renderer.enabled = _enabled;
            }
        }
    }
}
