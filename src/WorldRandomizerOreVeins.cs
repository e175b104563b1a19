/*
 * Rewrites an ore vein's group list through the randomizer's mapping and keeps its order and
 * length: each group with a replacement is swapped for it, and any other group is kept.
 * SetWorldRandomizer must be called before ReplaceOreVein.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using SpaceCraft;


namespace SpaceCraft
{
    public class WorldRandomizerOreVeins : MonoBehaviour
    {
        WorldRandomizer worldRandomizer;

        public void SetWorldRandomizer(WorldRandomizer _worldRandomizer)
        {
            worldRandomizer = _worldRandomizer;
        }
        public void ReplaceOreVein(MachineGenerationGroupVein _machineGenerationGroupVein)
        {
            List<GroupData> replacedGroups = new List<GroupData>();   
            
            foreach(GroupData group in _machineGenerationGroupVein.GetGroups())
            {
                GroupData replacement = worldRandomizer.GetReplacementForGroup(group);
                if (replacement != null)
                {
                    replacedGroups.Add(replacement);
                }
                else
                {
                    replacedGroups.Add(group);
                }
            }
            // A new list is handed to the vein instead of editing the one it returned.
            _machineGenerationGroupVein.SetGroups(replacedGroups);
        }

    }
}
