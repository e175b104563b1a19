/*
 * Puts one material into every slot of each renderer under the object, inactive ones too, after
 * recording each renderer's materials from before its first swap; the reset puts those back and
 * forgets them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// Puts one material on every renderer of the object and its children, and can put the original ones back.
    /// </summary>
    public class ReplaceAllMaterials : MonoBehaviour
    {
        private readonly Dictionary<Renderer, Material[]> originalMaterials = new Dictionary<Renderer, Material[]>();
        private bool materialsAreReplaced;

        public void SetMaterialOnAllChildren(Material _material)
        {
            foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
            {
                // Keeping only the first record means a second swap cannot overwrite the materials
                // from before any swap.
                if (!originalMaterials.ContainsKey(renderer))
                {
                    originalMaterials.Add(renderer, renderer.sharedMaterials);
                }
                // One slot per original slot, so a renderer with three materials gets three
                // references to _material.
                Material[] replaced = new Material[renderer.sharedMaterials.Length];
                for (int i = 0; i < replaced.Length; i++)
                {
                    replaced[i] = _material;
                }
                renderer.sharedMaterials = replaced;
            }
            materialsAreReplaced = true;
        }

        public void ResetMaterialsToOriginal()
        {
            foreach (KeyValuePair<Renderer, Material[]> original in originalMaterials)
            {
                // Renderers destroyed since the swap compare equal to null in Unity and are
                // skipped.
                if (original.Key != null)
                {
                    original.Key.sharedMaterials = original.Value;
                }
            }
            originalMaterials.Clear();
            materialsAreReplaced = false;
        }

        public bool GetMaterialsAreReplaced()
        {
            return materialsAreReplaced;
        }
    }
}
