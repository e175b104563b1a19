/*
 * Calls UpdatePositionScreen once at start, then calls it every LateUpdate only when the object
 * sits under a ConstructibleGhost; otherwise the component disables itself.
 */
namespace SpaceCraft 
{
    using UnityEngine;

    public class PositionScreen: MonoBehaviour
    {
        
        private void Start()
        {
            this.UpdatePositionScreen();
            this.enabled = false;
            if (this.GetComponentInParent<ConstructibleGhost>() != null)
            {
                this.enabled = true;    
            }
        }
        
        private void LateUpdate()
        {
            this.UpdatePositionScreen();
        }
        
        public void UpdatePositionScreen()
        {
        }

    }
}
