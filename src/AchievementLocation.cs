/*
 * Unlocks one chosen achievement when the active player's collider enters this object's trigger
 * collider. The player's collider is looked up in the first Start to run and kept in a static
 * field shared by every instance, so later locations reuse that reference.
 */
namespace SpaceCraft 
{
    using UnityEngine;

    [RequireComponent(typeof(Collider))]
    public class AchievementLocation : MonoBehaviour
    {
        public AchievementsData.Ids achievementToUnlock;
        private static Collider playerCollider;

        private void Start()
        {
            if (playerCollider == null)
            {
                playerCollider = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject.GetComponent<Collider>();
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other != playerCollider)
            {
                return;
            }
            Managers.GetManager<AchievementsHandler>().UnlockAchievemement(this.achievementToUnlock);
        }
    }
}
