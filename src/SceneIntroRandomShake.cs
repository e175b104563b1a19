/*
 * Each frame, with probability (10 − outOfTen)/10, pushes the object's Rigidbody upward with an
 * impulse that is slightly skewed on x and z.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class SceneIntroRandomShake : MonoBehaviour
    {
        public float jumpForce = 2;
        public float outOfTen = 2;
        private void Update()
        {
            if (Random.Range(0f, 10f) > outOfTen)
            {
                Vector3 randomForce = new Vector3(Random.Range(0f, 0.2f), 1, Random.Range(0f, 0.2f));
                gameObject.GetComponent<Rigidbody>().AddForce(randomForce * jumpForce, ForceMode.Impulse);
            }

        }
    }
}
