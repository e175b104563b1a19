/*
 * Colors a placement ghost by whether every BuildConstraint under it is respected, and exposes the
 * result through GetPositioningStatus. Start first paints all children with the error material,
 * then polls every 0.05 seconds. Materials are swapped only when validity flips, which is tracked
 * in previousPositioningStatus.
 */
namespace SpaceCraft
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class GhostPlacementChecker : MonoBehaviour
    {
        private bool isPositioningValid;
        private bool previousPositioningStatus;
        private float checkConstraintsEvery = 0.05f;

        private Material ghostMaterialGood;
        private Material ghostMaterialBad;

        private List<BuildConstraint> buildConstraints;

        private ReplaceAllMaterials replaceAllMaterials;

        private void Start()
        {
            this.ghostMaterialGood = Managers.GetManager<VisualsResourcesHandler>().GetGhostMaterial();
            this.ghostMaterialBad = Managers.GetManager<VisualsResourcesHandler>().GetGhostMaterialError();
            this.replaceAllMaterials = this.gameObject.AddComponent<ReplaceAllMaterials>();
            this.replaceAllMaterials.SetMaterialOnAllChildren(this.ghostMaterialBad);

            // The coroutine's first pass runs inside StartCoroutine, before buildConstraints is
            // filled; it sees null, reports valid and paints the good material. The explicit check
            // after the list is built then corrects that in the same frame.
            this.StartCoroutine(this.CheckPlacementConstraints(this.checkConstraintsEvery));
            this.buildConstraints = new List<BuildConstraint>(this.GetComponentsInChildren<BuildConstraint>());
            this.CheckPlacement();
        }

        public bool GetPositioningStatus()
        {
            return this.isPositioningValid;
        }

        private IEnumerator CheckPlacementConstraints(float timeRepeat)
        {
            while (true)
            {
                this.CheckPlacement();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        /// <summary>
        /// Valid when there are no constraints or all report respected; the loop stops at the first
        /// failing one.
        /// </summary>
        private void CheckPlacement()
        {
            this.isPositioningValid = true;
            if (this.buildConstraints != null)
            {
                foreach (BuildConstraint buildConstraint in this.buildConstraints)
                {
                    if (!buildConstraint.GetIsRespected())
                    {
                        this.isPositioningValid = false;
                        break;
                    }
                }
            }

            // previousPositioningStatus starts false, matching the error material applied in
            // Start, so an invalid ghost needs no swap.
            if (this.previousPositioningStatus != this.isPositioningValid)
            {
                if (this.isPositioningValid)
                {
                    this.replaceAllMaterials.SetMaterialOnAllChildren(this.ghostMaterialGood);
                }
                else
                {
                    this.replaceAllMaterials.SetMaterialOnAllChildren(this.ghostMaterialBad);
                }

                this.previousPositioningStatus = this.isPositioningValid;
            }
        }

    }
}
