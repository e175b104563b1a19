/*
 * An empty MonoBehaviour component with no fields or behavior.
 */
using UnityEngine;

namespace SpaceCraft
{

    public class LiveDevTools : MonoBehaviour
    {
    }
}
