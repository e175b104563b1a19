using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// Destroys a component of its object after a delay, e.g. the Rigidbody of a dropped object once it has settled.
    /// </summary>
    public class ComponentDestroyAfterDelay : MonoBehaviour
    {
        public void DestroyAfterDelay(float _delay, Component _component)
        {
            if (_component != null)
            {
                Destroy(_component, _delay);
            }
            Destroy(this, _delay);
        }
    }
}
