/*
 * Plays a dissolve effect on an object's mesh renderers. StartDisolveAnimation swaps each textured
 * material for a copy of the dissolve material and sets the starting threshold. Update then
 * changes "_threshold" by the speed value scaled to 60 frames per second. When the threshold falls
 * to 0.1 while decreasing, or the step is zero, the original materials come back and the component
 * removes itself. Reaching 1 while increasing only disables updates, so the dissolved-in look
 * stays.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class GhostFx : MonoBehaviour
    {
        /// <summary>
        /// This list holds one entry per renderer, in the same order as renderers.
        /// ResetMaterialsToOriginal pairs them by index.
        /// </summary>
        private List<Material[]> originalMaterials = new List<Material[]>();
        private Renderer[] renderers;
        private float changeSpeedValue;
        /// <summary>
        /// The material copies made in ApplyMaterial, destroyed in OnDestroy.
        /// </summary>
        private List<Material> toDestroyMaterials = new List<Material>();

        private void Update()
        {
            // Scaling by 60 * deltaTime gives a step equal to changeSpeedValue per frame at 60
            // fps. At 30 fps each step is twice as large.
            ChangeDisolveFactor(changeSpeedValue * 60 * Time.deltaTime);
        }

        public void StartDisolveAnimation(float _changeValue, float _initDisolveFactor, Material _materialWithDisolveTreshold)
        {
            changeSpeedValue = _changeValue;
            ApplyMaterial(_materialWithDisolveTreshold);
            SetDisolveFactor(_initDisolveFactor);
        }

        private void ChangeDisolveFactor(float _factorValueIncrease)
        {
            float tresholdValue = 0;

            // Renderers are set only by StartDisolveAnimation, so before that call Update does
            // nothing.
            if (renderers == null)
            {
                return;
            }

            foreach (Renderer renderer in renderers)
            {
                if (renderer == null)
                {
                    continue;
                }
                if (renderer.sharedMaterials.Length > 0 && renderer.sharedMaterials[0].HasProperty("_threshold"))
                {
                    // The current threshold is read from the first material of each renderer, and
                    // the last renderer that has the property decides the value.
                    tresholdValue = renderer.sharedMaterials[0].GetFloat("_threshold");
                }
            }

            // A negative speed dissolves out; the materials are restored once the threshold
            // reaches 0.1 or lower.
            if (tresholdValue <= 0.1f && changeSpeedValue < 0)
            {
                ResetMaterialsToOriginal();
                Destroy(this);
            }
            else
            if (tresholdValue >= 1 && changeSpeedValue > 0)
            {
                // A positive speed stops updating at 1 or above but keeps the component and its
                // materials.
                enabled = false;
            }
            else
            if (_factorValueIncrease == 0)
            {
                ResetMaterialsToOriginal();
                Destroy(this);
            }

            SetDisolveFactor(tresholdValue + _factorValueIncrease);
        }

        private void SetDisolveFactor(float _factorValue)
        {
            foreach (Renderer renderer in renderers)
            {
                if (renderer == null)
                {
                    continue;
                }

                for (var i = 0; i < renderer.sharedMaterials.Length; i++)
                {
                    if (renderer.sharedMaterials[i] == null)
                    {
                        continue;
                    }
                    renderer.sharedMaterials[i].SetFloat("_threshold", _factorValue);
                }
            }
        }

        private void ApplyMaterial(Material _material)
        {
            renderers = gameObject.GetComponentsInChildren<MeshRenderer>();

            foreach (Renderer renderer in renderers)
            {
                List<Material> materials = new List<Material>(renderer.sharedMaterials.Length);

                originalMaterials.Add(renderer.sharedMaterials);

                for (var i = 0; i < renderer.sharedMaterials.Length; i++)
                {
                    if (renderer.sharedMaterials[i] == null)
                    {
                        continue;
                    }

                    // Only materials with a "_BaseMap" texture get a dissolve copy, which receives
                    // that texture as "_texture". Other materials are kept as they are.
                    if (renderer.sharedMaterials[i].HasProperty("_BaseMap"))
                    {
                        Texture map = renderer.sharedMaterials[i].GetTexture("_BaseMap");
                        Material newMaterial = new Material(_material);
                        toDestroyMaterials.Add(newMaterial);
                        newMaterial.SetTexture("_texture", map);
                        materials.Add(newMaterial);
                    }
                    else
                    {
                        materials.Add(renderer.sharedMaterials[i]);
                    }
                }

                // Reading renderer.materials creates per-renderer instances. They are destroyed
                // here before the new shared array is assigned.
                for (var i = 0; i < renderer.materials.Length; i++)
                {
                    Destroy(renderer.materials[i]);
                }
                renderer.sharedMaterials = materials.ToArray();
            }
        }

        private void ResetMaterialsToOriginal()
        {
            for (var i = 0; i < renderers.Length; i++)
            {
                Renderer renderer = renderers[i];

                if (renderer == null)
                {
                    continue;
                }

                Material[] materials = new Material[renderer.sharedMaterials.Length];

                for (var j = 0; j < renderer.sharedMaterials.Length; j++)
                {
                    if (renderer.sharedMaterials[j] == null)
                    {
                        continue;
                    }

                    if (originalMaterials[i] != null)
                    {
                        // Materials whose name contains "Hover" are kept. Every other slot returns
                        // to the original at the same index.
                        if (renderer.sharedMaterials[j].name.Contains("Hover"))
                        {
                            materials[j] = renderer.sharedMaterials[j];
                        }
                        else
                        {
                            materials[j] = originalMaterials[i][j];
                        }

                    }
                }

                renderer.sharedMaterials = materials;
            }
        }

        private void OnDestroy()
        {
            // Only the created copies are destroyed, not the original materials.
            foreach (var material in toDestroyMaterials)
            {
                Destroy(material);
            }
        }
    }
}
