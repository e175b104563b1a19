using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// MachineBeaconUpdater is used to manage the canvas of the beacon located on the beacon prefab
    /// 
    /// We change the scale of the canvas to see it from near and distance
    /// We also look at rotate the canvas to be well facing the player
    /// </summary>
    public class MachineBeaconUpdater : MonoBehaviour
    {
        public float scaleFactor;
        public GameObject canvas;
        public float updateEverySec;

        private GameObject player;

        // Start is called before the first frame update
        void Start()
        {
            player = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject;

            StartCoroutine(UpdateUi(updateEverySec));
        }

        private IEnumerator UpdateUi(float timeRepeat)
        {
            while(true)
            {
                // Facing uses the active player from Start; a later player switch is not followed.
                canvas.transform.LookAt(player.transform, Vector3.up);
                float distToplayer = Vector3.Distance(player.transform.position, canvas.transform.position);
                // Scale grows with distance so the label keeps about the same size on screen, e.g.
                // 40 away with factor 0.01 gives 0.4.
                canvas.transform.localScale = new Vector3(distToplayer, distToplayer, distToplayer) * scaleFactor;

                yield return new WaitForSeconds(timeRepeat);
            }
        }
    }
}
