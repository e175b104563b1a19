/*
 * Hides a HUD object found by name at start. The first time the player's position enters the
 * trigger bounds, it plays a sound and toggles the HUD every timeBetweenFlick seconds, ending with
 * it visible.
 */
using UnityEngine;

using System.Collections;

namespace SpaceCraft
{
    public class TrailerHudFlicker : MonoBehaviour
    {
        public float timeBetweenFlick;
        public float flickerNumber;
        public string hudGameObjectName;
        public AudioSource audio;
        GameObject playerGameObject;
        public Collider triggerFlickCollider;
        int flickNumberDone=0;
        bool hasTriggered = false;
        GameObject hudGameObject;
        void Start()
        {
            playerGameObject = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject;
            // GameObject.Find only returns active objects, so the HUD must be active when Start
            // runs.
            hudGameObject = GameObject.Find(hudGameObjectName);
            SetActiveAll(false);
        }
        void Update()
        {
            if (hasTriggered) return;
            Vector3 playerPosition = playerGameObject.transform.position;
            // The test uses the collider's axis-aligned bounds box, not its exact shape.
            if (triggerFlickCollider.bounds.Contains(playerPosition))
            {
                StartFlicking();
                hasTriggered = true;
            }

        }
        void StartFlicking()
        {
            StartCoroutine(Flick(timeBetweenFlick));
            audio.Play();
        }
        IEnumerator Flick(float timeRepeat)
        {
            while (true)
            {
                SetActiveAll(!hudGameObject.activeSelf);
                // The toggle happens before the count check. With flickerNumber 3, the HUD goes
                // visible, hidden, visible, hidden, visible, and is then forced visible and the
                // loop ends.
                if (flickNumberDone > flickerNumber)
                {
                    SetActiveAll(true);
                    break;
                }
                flickNumberDone += 1;

                yield return new WaitForSeconds(timeRepeat);
            }
        }

        void SetActiveAll(bool _isActive)
        {
            hudGameObject.SetActive(_isActive);
        }
    }
}
