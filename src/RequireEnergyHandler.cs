/*
 * Keeps a list of RequireEnergy components and, every two seconds from Start, recomputes the
 * energy world unit's per-second value. It treats an increasing value as having enough energy and
 * pushes that flag to each registered requester. When the flag flips it shows a HUD message and
 * plays a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class RequireEnergyHandler : MonoBehaviour
    {
        List<RequireEnergy> energyRequesters = new List<RequireEnergy>();
        WorldUnit worldUnitEnergy;
        BaseHudHandler hudHandler;
        bool hasEnoughEnergy;
        float autoCheckEvery = 2f;

        private void Start()
        {
            // StartCoroutine runs the first update at once, before hudHandler is assigned, so that
            // first pass changes the flag silently without alerts.
            StartCoroutine(CheckAndUpdateAllRequester(autoCheckEvery));
            hudHandler = Managers.GetManager<BaseHudHandler>();
        }

        IEnumerator CheckAndUpdateAllRequester(float timeRepeat)
        {
            while(true) {
                UpdateAllEnergyRequester();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        public void UpdateAllEnergyRequester(bool _alert = true)
        {
            // Looked up lazily and retried on every call until the unit exists; until then nothing
            // is updated.
            if (worldUnitEnergy == null) { worldUnitEnergy = Managers.GetManager<WorldUnitsHandler>().GetUnit(DataConfig.WorldUnitType.Energy); }
            if (worldUnitEnergy != null)
            {
                worldUnitEnergy.DefineFinalValuePerSec();
                bool energyIsIncreasing = worldUnitEnergy.IsIncreasing();
                // Must run before hasEnoughEnergy is overwritten, since the alert compares the new
                // reading with the old flag.
                if (_alert)
                    AlertDependingOnEnergy(energyIsIncreasing);
                hasEnoughEnergy = energyIsIncreasing;
                foreach (RequireEnergy _requireEnergy in energyRequesters)
                {
                    // Destroyed requesters are never removed from the list; Unity's null check
                    // skips them.
                    if (_requireEnergy == null) { continue; }
                    _requireEnergy.CheckEnergyStatus(hasEnoughEnergy);
                }
            }
        }

        public void AddToRequester(RequireEnergy _requireEnergy) {
            if (!energyRequesters.Contains(_requireEnergy))
            {
                energyRequesters.Add(_requireEnergy);
                // A newly added requester is checked at once with the last known flag, which is
                // false before the first update.
                _requireEnergy.CheckEnergyStatus(hasEnoughEnergy);
            }
        }

        void AlertDependingOnEnergy(bool _energyIsIncreasing)
        {
            if (hudHandler == null) { return; }
            if (hasEnoughEnergy != _energyIsIncreasing)
            {
                if (_energyIsIncreasing)
                    AlertEnergyRestored();
                else
                    AlertEnergyMissing();
            }
        }

        void AlertEnergyRestored() {
            hudHandler.DisplayCursorText("Energy_Restored", 3f, "");
            Managers.GetManager<GlobalAudioHandler>().PlayEnergyRestored();
        }

        void AlertEnergyMissing()
        {
            hudHandler.DisplayCursorText("Energy_Lack", 3f, "");
            Managers.GetManager<GlobalAudioHandler>().PlayEnergyLack();
        }
        public bool HasEnoughEnergy() {
            return hasEnoughEnergy;
        }
    }
}
