/*
 * Marks an ore vein. On Start it lets the world randomizer, when present, replace its groups, and
 * it optionally adds a map marker with the first group's icon. Mining generators read its
 * identifier and groups when a downward ray hits it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class MachineGenerationGroupVein : MonoBehaviour
    {
        public List<GroupData> groups;
        public DataConfig.OreVeinIdentifer oreVeinIdentifer;
        public bool showOnMap;
        WorldRandomizer worldRandomizer;

        void Start()
        {
            if (worldRandomizer == null)
            {
                worldRandomizer = Managers.GetManager<WorldRandomizer>();
            }

            if (worldRandomizer != null)
            {
                worldRandomizer.ReplaceOreVein(this);
            }

            if (showOnMap)
            {
                // Uses groups[0], so a vein shown on the map needs at least one group.
                Managers.GetManager<MapDisplayerHandler>().AddMarker(transform.position, groups[0].icon);
            }
        }

        public List<GroupData> GetGroups() { return groups; }
        public void SetGroups(List<GroupData> _groups) { groups = _groups; }
        public DataConfig.OreVeinIdentifer GetOreVeinIdentifer() { return oreVeinIdentifer; }
    }
}
