/*
 * Swaps the materials of a given set of world objects while this object is hovered, and restores
 * them on hover out. The target list and the hover material are supplied from outside through the
 * setters. Each target's ReplaceAllMaterials component is added the first time it is needed and
 * reused after that.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{

    public class ActionnableChangeMaterialsOfWorldObjects : Actionnable
    {
        /// <summary>
        /// Held by reference, so later changes to the caller's list change which objects are
        /// affected.
        /// </summary>
        private List<WorldObject> worldObjectsToChange;
        private Material materialToReplace;

        public override void OnHover()
        {
            ChangeGameObjectsMaterial();
        }

        public override void OnHoverOut()
        {
            ResetGameObjectsMaterial();
        }

        public void SetWorldObjectsToChange(List<WorldObject> _worldObjectsToPoint)
        {
            worldObjectsToChange = _worldObjectsToPoint;
        }

        public void SetMaterialWhenHovering(Material _material)
        {
            materialToReplace = _material;
        }

        private void ChangeGameObjectsMaterial()
        {
            if(worldObjectsToChange == null) { return; }
            foreach (WorldObject wo in worldObjectsToChange) 
            { 
                // Objects with no game object in the scene are skipped.
                if(wo.GetGameObject() == null) { continue; }
                ReplaceAllMaterials replaceAllMaterials = wo.GetGameObject().GetComponent<ReplaceAllMaterials>();
                if(replaceAllMaterials == null)
                {
                    // Added lazily and left in place, so later hovers reuse it and Reset can find
                    // it.
                    replaceAllMaterials = wo.GetGameObject().AddComponent<ReplaceAllMaterials>();
                }
                // Applies to every child renderer of the target, using the material given to
                // SetMaterialWhenHovering.
                replaceAllMaterials.SetMaterialOnAllChildren(materialToReplace);
            }
        }

        public void ResetGameObjectsMaterial()
        {
            if (worldObjectsToChange == null) { return; }
            foreach (WorldObject wo in worldObjectsToChange)
            {
                if (wo.GetGameObject() == null) { continue; }
                // Objects that were never changed have no component and are skipped.
                if (wo.GetGameObject().GetComponent<ReplaceAllMaterials>() == null) { continue; }
                wo.GetGameObject().GetComponent<ReplaceAllMaterials>().ResetMaterialsToOriginal();
            }
        }
    }
}
