/*
 * A component whose Start is empty, so it adds no behavior.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class UpdateObject : MonoBehaviour
    {
        private void Start()
        {

        }
    }
}
