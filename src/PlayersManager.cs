using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class PlayersManager : MonoBehaviour
    {
        // not sure if we keep it if there's is only one player 
        // but needed to change some access to this manager then

        List<PlayerMainController> playersControllers;

        private void Awake()
        {
            // Controllers are collected once in Awake, so ones created later are not in the list.
            playersControllers = new List<PlayerMainController>(FindObjectsOfType<PlayerMainController>());
        }
        public PlayerMainController GetActivePlayerController()
        {
            // The first one found is the active player. This throws if none were found.
            return playersControllers[0];
        }
    }
}
