using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// Marks an object with one of the game's own tags (surfaces, livable zones, water, respawn…).
    /// </summary>
    public class HomemadeTag : MonoBehaviour
    {
        public DataConfig.HomemadeTag homemadeTag;

        public DataConfig.HomemadeTag GetHomemadeTag()
        {
            return homemadeTag;
        }
    }
}
