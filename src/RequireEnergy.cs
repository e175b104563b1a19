/*
 * Switches a built object's effects and machines on or off from three inputs: whether global
 * energy is available, whether the player is beyond a set distance, and whether the object is
 * under water. Awake caches child components and emissive materials, forces everything off, then
 * registers with RequireEnergyHandler, which calls CheckEnergyStatus periodically with the current
 * energy flag. ChangeComponentsStatuts applies the inputs and skips all work when they match the
 * previous call, so the previous* fields are the only record of the applied state. Emission is
 * toggled on shared materials and restored in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class RequireEnergy : MonoBehaviour {
        List<Turn_Move> turnMoveComponents = new List<Turn_Move>();
        List<Light> lightComponents = new List<Light>();
        List<ParticleSystem> particlesComponents = new List<ParticleSystem>();
        List<Material> originalEmissiveMaterial = new List<Material>();
        List<bool> originalEmissiveMaterialStatus = new List<bool>();
        List<MachineGrower> machineGrowerComponents = new List<MachineGrower>();
        List<MachineOutsideGrower> machineOutsideGrowerComponents = new List<MachineOutsideGrower>();
        List<Canvas> canvasComponents = new List<Canvas>();
        List<MachineGenerator> machineGeneratorComponents = new List<MachineGenerator>();
        List<AudioSource> audioSourceComponents = new List<AudioSource>();
        List<MachineGrowerIfLinkedGroup> machineGrowerIfLinkedGroupComponents = new List<MachineGrowerIfLinkedGroup>();
        List<MachineAutoCrafter> machineAutoCrafterComponents = new List<MachineAutoCrafter>();
        /// <summary>
        /// Used when the inspector value is left at 0; a negative inspector value makes every
        /// object count as too far, since a distance is never negative.
        /// </summary>
        static float defaultDisableIfPlayerIsFartherThan = 30;

        [Tooltip("Every RequireEnergy farest than this from the player will be disabled")]
        public float disableIfPlayerIsFurtherThan;
        public bool ignoreCanvas;
            public bool worksUnderWater;

            /// <summary>
            /// Static, so every instance shares the player found by the first one to wake; it is
            /// looked up again only once it compares equal to null.
            /// </summary>
            static GameObject player;
        WorldObject worldObject;
        /// <summary>
        /// Also static, but reassigned by every Awake.
        /// </summary>
        static WaterHandler waterHandler;

        /// <summary>
        /// All start false, which is why Awake must pass forceUpdate to turn the components off.
        /// </summary>
        bool previousGlobalEnergy;
        bool previousIsTooFar;
        bool previousDisableCauseUnderWater;

        void Awake() {
            if (player == null) { player = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject; }
            if (disableIfPlayerIsFurtherThan == 0) { disableIfPlayerIsFurtherThan = defaultDisableIfPlayerIsFartherThan; }
            RefreshComponentsLists();
            ChangeComponentsStatuts(false, false, false, true);
            // Must be set before AddToRequester below, because registering calls CheckEnergyStatus
            // straight away and that reads waterHandler.
            waterHandler = Managers.GetManager<WaterHandler>();

            Managers.GetManager<RequireEnergyHandler>().AddToRequester(this);
        }

        public void SetWorldObjectForEnergy(WorldObject _worldObject) {
            this.worldObject = _worldObject;
        }

        /// <summary>
        /// Call again after children change: each list is replaced by a new GetComponentsInChildren
        /// scan, which by default skips inactive children.
        /// </summary>
        public void RefreshComponentsLists()
        {
            turnMoveComponents = new List<Turn_Move>(GetComponentsInChildren<Turn_Move>());
            lightComponents = new List<Light>(GetComponentsInChildren<Light>());
            audioSourceComponents = new List<AudioSource>(GetComponentsInChildren<AudioSource>());
            particlesComponents = new List<ParticleSystem>(GetComponentsInChildren<ParticleSystem>());
            machineGrowerComponents = new List<MachineGrower>(GetComponentsInChildren<MachineGrower>());
            machineOutsideGrowerComponents = new List<MachineOutsideGrower>(GetComponentsInChildren<MachineOutsideGrower>());
            canvasComponents = new List<Canvas>(GetComponentsInChildren<Canvas>());
            machineGeneratorComponents = new List<MachineGenerator>(GetComponentsInChildren<MachineGenerator>());
            machineAutoCrafterComponents = new List<MachineAutoCrafter>(GetComponentsInChildren<MachineAutoCrafter>());
            machineGrowerIfLinkedGroupComponents = new List<MachineGrowerIfLinkedGroup>(GetComponentsInChildren<MachineGrowerIfLinkedGroup>());

            // Reads the keywords as they are now, so calling this while unpowered misses materials
            // whose emission was already switched off.
            StoreEmissiveMaterials();
        }
        private void StoreEmissiveMaterials()
        {
            originalEmissiveMaterial = new List<Material>();
            List<MeshRenderer> meshRenderers = new List<MeshRenderer>(GetComponentsInChildren<MeshRenderer>());

            foreach (MeshRenderer meshRend in meshRenderers)
            {
                if (meshRend.sharedMaterials.Length > 0)
                {
                    foreach (Material mat in meshRend.sharedMaterials)
                    {
                        if (mat != null)
                        {
                            // Only materials that currently emit are kept, each once by reference;
                            // they are shared materials, so toggling them later changes every
                            // renderer using the same material, not just this object.
                            if (mat.IsKeywordEnabled("_EMISSION") && !originalEmissiveMaterial.Contains(mat))
                            {
                                originalEmissiveMaterial.Add(mat);
                                originalEmissiveMaterialStatus.Add(mat.IsKeywordEnabled("_EMISSION"));
                            }
                        }
                    }
                }
            }
        }

        public void CheckEnergyStatus(bool _hasGlobalEnergy) {
            bool isTooFar = Vector3.Distance(this.transform.position, player.transform.position) > this.disableIfPlayerIsFurtherThan;
            // Tests a point 2 units above the object's position rather than the position itself.
            bool disableCauseUnderWater = waterHandler.IsUnderWater(transform.position+new Vector3(0, 2, 0)) && !worksUnderWater;
            if ((disableCauseUnderWater) && worldObject != null) {
                // The reset only runs when energy changes from nonzero, so later checks while
                // still submerged do not repeat it.
                if (worldObject.GetEnergy() != 0f) { Managers.GetManager<WorldUnitsHandler>().ForceResetAllValues(); }
                worldObject.SetEnergy(0f);
            }
            ChangeComponentsStatuts(_hasGlobalEnergy, isTooFar, disableCauseUnderWater);
        }
        /// <summary>
        /// Reruns the distance and water checks with the last global energy flag, without asking
        /// the handler.
        /// </summary>
        public void CheckEnergyStatus() {
            CheckEnergyStatus(previousGlobalEnergy);
        }

        void ChangeComponentsStatuts(bool _hasGlobalEnergy, bool _isTooFar, bool _disableCauseUnderWater, bool forceUpdate = false)
        {
            // Example: unpowered and far away on two checks in a row gives identical flags, so the
            // second call returns here without touching any component.
            if (!forceUpdate && _hasGlobalEnergy == previousGlobalEnergy && _isTooFar == previousIsTooFar && _disableCauseUnderWater == previousDisableCauseUnderWater) { return; }
            previousGlobalEnergy = _hasGlobalEnergy;
            previousIsTooFar = _isTooFar;
            previousDisableCauseUnderWater = _disableCauseUnderWater;
            foreach (var item in turnMoveComponents)
            {
                item.enabled = _hasGlobalEnergy && !_isTooFar && !_disableCauseUnderWater;
            }
            // Emission follows global energy alone, so a powered object keeps glowing when far
            // away or under water.
            foreach (Material item in originalEmissiveMaterial)
            {
                if (item != null) {
                    if (_hasGlobalEnergy)
                        item.EnableKeyword("_EMISSION");
                    else
                        item.DisableKeyword("_EMISSION");
                }
            }
            foreach (var item in lightComponents)
            {
                if (item != null)
                {
                    item.enabled = _hasGlobalEnergy && !_isTooFar && !_disableCauseUnderWater;
                }
            }
            foreach (ParticleSystem item in particlesComponents)
            {
                if (item != null) {
                    if (_hasGlobalEnergy && !_isTooFar && !_disableCauseUnderWater)
                        item.Play();
                    else
                        item.Stop();
                }
            }
            // Only looping sources are played or stopped; one-shot sounds are left to whatever
            // plays them.
            foreach (var item in audioSourceComponents)
            {
                if (item != null && item.loop)
                {
                    if (_hasGlobalEnergy && !_isTooFar && !_disableCauseUnderWater)
                        item.Play();
                    else
                        item.Stop();
                }
            }
            // Machines ignore distance: they keep working while the player is far away and stop
            // only for lack of energy or for water.
            foreach (var item in machineGrowerComponents)
            {
                item.SetHasEnergy(_hasGlobalEnergy && !_disableCauseUnderWater);
            }
            foreach (var item in machineOutsideGrowerComponents)
            {
                item.SetHasEnergy(_hasGlobalEnergy && !_disableCauseUnderWater);
            }
            foreach (var item in machineGrowerIfLinkedGroupComponents)
            {
                item.SetHasEnergy(_hasGlobalEnergy && !_disableCauseUnderWater);
            }
            foreach (var item in machineGeneratorComponents)
            {
                item.SetHasEnergy(_hasGlobalEnergy && !_disableCauseUnderWater);
            }
            foreach (var item in machineAutoCrafterComponents)
            {
                item.SetHasEnergy(_hasGlobalEnergy && !_disableCauseUnderWater);
            }
            if (!ignoreCanvas)
            {
                foreach (var item in canvasComponents)
                {
                    item.gameObject.SetActive(_hasGlobalEnergy && !_disableCauseUnderWater && !_isTooFar);
                    // Under a ConstructibleGhost parent, canvases are forced back on after the
                    // line above, whatever the flags say.
                    if (GetComponentInParent<ConstructibleGhost>() != null)
                    {
                        item.gameObject.SetActive(true);
                    }
                }
            }
        }

        private void OnDestroy()
        {
            // Restores the recorded keyword state, since changes made on shared materials outlive
            // this component and would otherwise stay on other objects using them.
            for (int i = 0; i < originalEmissiveMaterial.Count; i++)
            {
                Material item = originalEmissiveMaterial[i];
                if (item != null)
                {
                    if (originalEmissiveMaterialStatus[i])
                        item.EnableKeyword("_EMISSION");
                    else
                        item.DisableKeyword("_EMISSION");
                }
            }
        }

    }
}
