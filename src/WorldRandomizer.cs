/*
 * Builds a seeded random mapping from mineable groups to replacement groups and hands it to two
 * helper components that swap groups in scene objects and ore veins. Init must run first: it adds
 * and links the helpers, reads the game settings and fills groupsReplaced. When randomized
 * mineables are turned off, the mapping stays empty and both replace calls do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using System;
using SpaceCraft;


namespace SpaceCraft
{
    public class WorldRandomizer : MonoBehaviour
    {
        public List<GroupData> toReplace;
        public List<GroupData> canBeReplacedBy;
        public Dictionary<GroupData, GroupData> groupsReplaced = new Dictionary<GroupData, GroupData>();
        WorldRandomizerWorldObjectFromScene worldRandomizerWorldObjectFromScene;
        WorldRandomizerOreVeins worldRandomizerOreVeins;
        JsonableGameState currentGameSettings;
        Unity.Mathematics.Random worldRandomizerRandom;

        public void Init()
        {
            worldRandomizerWorldObjectFromScene = gameObject.AddComponent<WorldRandomizerWorldObjectFromScene>();
            worldRandomizerOreVeins = gameObject.AddComponent<WorldRandomizerOreVeins>();

            worldRandomizerWorldObjectFromScene.SetWorldRandomizer(this);
            worldRandomizerOreVeins.SetWorldRandomizer(this);
            currentGameSettings = Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings();

            worldRandomizerRandom = new Unity.Mathematics.Random();
            uint seed = currentGameSettings.GetWorldSeed();
            // A seed of zero is replaced by the current clock ticks cast to 32 bits, so such
            // worlds differ between runs.
            if (seed == 0)
                seed = (uint)System.DateTime.Now.Ticks;
            worldRandomizerRandom.InitState(seed);

            // Replacements are drawn without putting them back, so each candidate is used once
            // before any repeats.
            List<GroupData> remainingReplacements = new List<GroupData>(canBeReplacedBy);
            if (currentGameSettings.GetRandomizeMineables())
            {
                foreach (GroupData groupData in toReplace)
                {
                    // NextInt excludes its upper bound, so the index stays within the remaining
                    // list.
                    int index = worldRandomizerRandom.NextInt(0, remainingReplacements.Count);

                    groupsReplaced[groupData] = remainingReplacements[index];
                    remainingReplacements.RemoveAt(index);

                    // Reset checker 
                    if (remainingReplacements.Count == 0)
                    {
                        // When the pool runs out it refills. With 3 groups to replace and 2
                        // candidates, the first two groups get distinct candidates and the third
                        // draws from the full list again.
                        remainingReplacements = new List<GroupData>(canBeReplacedBy);
                    }
                }
            }
        }
        public void ReplaceWorldObjectFromScene(WorldObjectFromScene _worldObjectFromScene)
        {
            if (!currentGameSettings.GetRandomizeMineables())
                return;
            worldRandomizerWorldObjectFromScene.ReplaceWorldObjectFromScene(_worldObjectFromScene);
        }
        public void ReplaceOreVein(MachineGenerationGroupVein _machineGenerationGroupVein)
        {
            if (!currentGameSettings.GetRandomizeMineables())
                return;
            worldRandomizerOreVeins.ReplaceOreVein(_machineGenerationGroupVein);
        }

        public GroupData GetReplacementForGroup(GroupData _groupData)
        {
            GroupData dataToReturn;
            // TryGetValue leaves null when there is no mapping, which callers read as keeping the
            // original group.
            groupsReplaced.TryGetValue(_groupData, out dataToReturn);
            return dataToReturn;
        }

    }
}
