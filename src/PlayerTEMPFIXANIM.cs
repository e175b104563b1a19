/*
 * Keeps playerArmor at its parent's origin by resetting its local position every tenth of a
 * second, for as long as the component runs.
 */
using System.Collections;
using UnityEngine;

namespace SpaceCraft
{
    // object inside another object that has not a valid position
    public class PlayerTEMPFIXANIM : MonoBehaviour
    {
        public GameObject playerArmor;
        void Start()
        {
            StartCoroutine(SetPositionToZero(0.1f));
        }
        IEnumerator SetPositionToZero(float timeRepeat)
        {
            while (true)
            {
                playerArmor.transform.localPosition = new Vector3(0, 0, 0);
                // Between resets, any other movement of the armor lasts up to this interval.
                yield return new WaitForSeconds(timeRepeat);
            }

        }
    }
}
