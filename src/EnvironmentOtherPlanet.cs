/*
 * Declares an empty component with no fields or methods.
 */
using UnityEngine;
namespace SpaceCraft
{
    public class EnvironmentOtherPlanet: MonoBehaviour
    {
    }
}
