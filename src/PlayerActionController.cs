/*
 * Turns an action input into OnAction calls on every non-null actionnable the player is aiming at,
 * but only while the player can move. Both helper components are fetched from the same GameObject
 * in Start.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerActionController : MonoBehaviour
    {
        private PlayerAimController playerAimController;
        private PlayerCanAct playerCanAct;
   
        private void Start()
        {
            playerAimController = GetComponent<PlayerAimController>();
            playerCanAct = GetComponent<PlayerCanAct>();
        }

        public void InputOnAction()
        {
            if (playerCanAct.GetCanMove() == false)
            {
                return;
            }
            List<Actionnable> actionnables = playerAimController.GetAimedActionnables();
            // A null list is treated as nothing to act on.
            if (actionnables == null)
            {
                return;
            }
            foreach (Actionnable actionnable in actionnables)
            {
                if (actionnable != null)
                {
                    actionnable.OnAction();
                }
            }
        }
    }
}
