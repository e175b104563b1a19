/*
 * Every frame, if this is a trailer build and forceMaxGauges is set, adds 100 each to the active
 * player's oxygen, health and water gauges.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SpaceCraft
{
    public class TrailerTools : MonoBehaviour
    {
        public bool forceMaxGauges;
        void Update()
        {
            if (GameConfig.IsTrailerBuild && forceMaxGauges)
            {
                SetGaugesVariablesToMax();
            }
        }
        public void SetGaugesVariablesToMax()
        {
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerGaugesHandler().AddOxygen(100);
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerGaugesHandler().AddHealth(100);
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerGaugesHandler().AddWater(100);
        }
    }
}
