using UnityEngine;

namespace SpaceCraft
{
#pragma warning disable 0162
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0168

    /// <summary>
    /// Empty component.
    /// </summary>
    public class EditorScriptsShortcuts : MonoBehaviour
    {
        
    }
}
