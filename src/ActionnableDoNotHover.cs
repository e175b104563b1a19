/*
 * Marker component: Actionnable skips highlighting mesh renderers on this object and all of its
 * children.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class ActionnableDoNotHover : MonoBehaviour
    {
    }
}
