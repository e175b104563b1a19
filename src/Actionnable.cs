/*
 * Base behaviour for objects the player can act on and hover. The default OnAction, OnHover and
 * OnHoverOut forward to an ActionnableInteractive on the same object when one is present. Hovering
 * also adds a shared highlight material to the object's mesh renderers, and hover out removes it
 * again. The subclasses in this document call base.OnHover and base.OnHoverOut, so the highlight
 * still applies to them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class Actionnable : MonoBehaviour
    {
        /// <summary>
        /// Static, so one material and one HUD handler are shared by every Actionnable; each is
        /// fetched lazily the first time it is needed.
        /// </summary>
        protected static Material hoverMaterial;
        protected static BaseHudHandler hudHandler;

        public virtual void Start()
        {
            if (hudHandler == null)
            {
                hudHandler = Managers.GetManager<BaseHudHandler>();
            }
        }

        public virtual void OnAction()
        {
            ActionnableInteractive interactive = GetComponent<ActionnableInteractive>();
            if (interactive != null)
            {
                interactive.OnActionInteractive();
            }
        }

        public virtual void OnHover()
        {
            ActionnableInteractive interactive = GetComponent<ActionnableInteractive>();
            if (interactive != null)
            {
                interactive.OnHoverInteractive();
            }
            HandleHoverMaterial(true);
        }

        public virtual void OnHoverOut()
        {
            ActionnableInteractive interactive = GetComponent<ActionnableInteractive>();
            if (interactive != null)
            {
                interactive.OnHoverOutInteractive();
            }
            HandleHoverMaterial(false);
        }

        /// <summary>
        /// Adds the hover material to, or removes it from, every mesh renderer under the root,
        /// leaving the other materials in place.
        /// </summary>
        private void HandleHoverMaterial(bool _isHovering, GameObject _reference = null)
        {
            if (hoverMaterial == null)
            {
                hoverMaterial = Managers.GetManager<VisualsResourcesHandler>().GetHoverMinableMaterial();
            }

            // Unity's object-to-bool conversion treats a missing or destroyed reference as false,
            // so the component's own GameObject is used by default.
            GameObject root = _reference ? _reference : gameObject;
            foreach (MeshRenderer meshRenderer in root.GetComponentsInChildren<MeshRenderer>())
            {
                string objectName = meshRenderer.gameObject.name;
                // Vegetation is matched by the renderer's own object name only, not by the names
                // of its parents.
                if (objectName.Contains("Flower") || objectName.Contains("Plant") || objectName.Contains("Tree"))
                {
                    continue;
                }
                // GetComponentInParent also finds the marker on the renderer's own object, so
                // marking any ancestor excludes its whole subtree.
                if (meshRenderer.gameObject.GetComponentInParent<ActionnableDoNotHover>() != null)
                {
                    continue;
                }

                Material[] sharedMaterials = meshRenderer.sharedMaterials;
                List<Material> materials = new List<Material>(sharedMaterials);
                for (int i = 0; i < sharedMaterials.Length; i++)
                {
                    materials[i] = sharedMaterials[i];
                    if (materials[i] == null)
                    {
                        continue;
                    }

                    // Comparing only the text before the first space lets a name such as "Hover
                    // (Instance)" still match "Hover".
                    bool isHoverMaterial = materials[i].name.Split(' ')[0] == hoverMaterial.name;
                    if (_isHovering && isHoverMaterial)
                    {
                        // Already highlighted: return ends the whole pass, so no duplicate is
                        // added and renderers after this one stay as they are.
                        return;
                    }
                    if (!_isHovering && isHoverMaterial)
                    {
                        // Removes only the first hover entry; break is needed because after
                        // RemoveAt the list no longer lines up with sharedMaterials.
                        materials.RemoveAt(i);
                        break;
                    }
                }

                if (_isHovering)
                {
                    materials.Add(hoverMaterial);
                }
                // Writes the rebuilt list back; null slots are kept, and an added hover material
                // always goes last.
                meshRenderer.sharedMaterials = materials.ToArray();
            }
        }
    }
}
