/*
 * Marker: renderers on objects with it are left out of panel bounds.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class IgnoreForPanelBounds : MonoBehaviour
    {
   

    }
}
