using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// MachineGrowerBase for the common grower behaviour
    /// </summary>
    [RequireComponent(typeof(WorldObjectAssociated))]
    public class MachineGrowerBase : MonoBehaviour
    {
        /// <summary>
        /// Optional; without it the growing status is still tracked but nothing is shown.
        /// </summary>
        private MachineGrowerInteractive machineGrowerInteractive;
        private bool isGrowingStatus;

        public void Awake()
        {
            machineGrowerInteractive = GetComponent<MachineGrowerInteractive>();
            SetInteractiveStatus(false, true);
        }

        /// <summary>
        /// Change the activation of the gameobject described in MachineGrowerInteractive to see when a machine is growing
        /// </summary>
        /// <param name="_isGrowing"></param>
        /// <param name="_firstInit"></param>
        protected void SetInteractiveStatus(bool _isGrowing, bool _firstInit = false)
        {
            // Skips repeated calls with an unchanged status; the first init always applies so the
            // visuals start hidden.
            if (_firstInit == false && _isGrowing == isGrowingStatus)
            {
                return;
            }

            if(machineGrowerInteractive != null)
            {
                machineGrowerInteractive.SetGrowingStatus(_isGrowing);
            }
            isGrowingStatus = _isGrowing;
        }
    }
}
