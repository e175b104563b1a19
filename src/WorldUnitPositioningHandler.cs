/*
 * Keeps a list of WorldUnitPositioning components, which add themselves in Start and remove
 * themselves in OnDestroy. A coroutine started in Start calls UpdateEvolutionPositioning on each
 * one at a fixed interval, whether the component is active or not.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace SpaceCraft
{
    public class WorldUnitPositioningHandler: MonoBehaviour
    {
        private float updateEveryPositioningsEvery = 2f;
        void Start()
        {
            // The 2 s base is adjusted once by Performances.ReduceFloatAccordingToLevel before the
            // loop starts, so the interval stays fixed for the handler's lifetime.
            updateEveryPositioningsEvery = Performances.ReduceFloatAccordingToLevel(updateEveryPositioningsEvery, -30);
            StartCoroutine(UpdateAllPositionings(updateEveryPositioningsEvery));
        }
        private List<WorldUnitPositioning> allWorldUnitPositionings = new List<WorldUnitPositioning>();
        public void AddToPositionings(WorldUnitPositioning _worldUnitPositioning)
        {
            allWorldUnitPositionings.Add(_worldUnitPositioning);
        }
        public void RemoveFromPositionings(WorldUnitPositioning _worldUnitPositioning)
        {
            allWorldUnitPositionings.Remove(_worldUnitPositioning);
        }
        IEnumerator UpdateAllPositionings(float timeRepeat)
        {
            while (true)
            {
                // Updates all registered components first, then waits, so the first pass happens
                // as soon as the coroutine starts.
                foreach (WorldUnitPositioning wup in allWorldUnitPositionings)
                {
                    wup.UpdateEvolutionPositioning();
                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }
    }
}
