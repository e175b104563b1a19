/*
 * Mines a resource by holding the action on it. OnAction starts the tool effect and a shrinking
 * coroutine, and schedules FinishMining after the tool's mine time. OnHoverOut cancels the
 * schedule, stops the shrinking and resets the tool. On completion, the world object goes into the
 * backpack and the scene object is destroyed. Timing, shrink settings and cached player references
 * are static, so they are shared by every minable at once.
 */
using System.Collections;
using UnityEngine;

namespace SpaceCraft
{
    [RequireComponent(typeof(WorldObjectAssociated))]
    public class ActionMinable : Actionnable
    {
        /// <summary>
        /// Start and stop times are static, so they always describe the most recent mining attempt
        /// on any minable.
        /// </summary>
        private static float timeMineStarted = 0f;
        private static float timeMineStoped = 0f;
        /// <summary>
        /// Each shrink step scales all three axes by 0.94. Scale 1 becomes 0.94 after one step and
        /// 0.8836 after two.
        /// </summary>
        private static float reduceRatio = .94f;
        private static float reduceTime = .2f;
        /// <summary>
        /// False until the first loop pass of Reduce, which sets it without shrinking. The
        /// shrinking therefore begins one interval after mining starts.
        /// </summary>
        private static bool firstReduceDelay = false;
        private static PlayerMainController playerSource;
        private static PlayerAnimations playerAnimations;
        private static ItemWorldDislpayer itemWorldDisplayer;

        private void InitIfNeeded()
        {
            if (playerSource == null)
            {
                playerSource = Managers.GetManager<PlayersManager>().GetActivePlayerController();
                playerAnimations = playerSource.GetAnimations();
                itemWorldDisplayer = Managers.GetManager<DisplayersHandler>().GetItemWorldDislpayer();
            }
        }

        public override void OnAction()
        {
            if (GetComponent<WorldObjectAssociated>() == null) { return; }
            InitIfNeeded();
            // A full backpack stops mining before any effect or timer starts.
            if (playerSource.GetPlayerBackpack().GetInventory().IsFull())
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_InventoryFull", 1);
                return;
            }
            timeMineStarted = Time.time;
            // Puts the stop time 50 seconds before the start, so FinishMining sees a gap of 50
            // seconds.
            timeMineStoped = timeMineStarted - 50f;
            playerSource.GetMultitool().GetMultiToolMine().Mine(GetComponentInChildren<MeshRenderer>(), GetComponentInChildren<MeshFilter>(), true);
            StartCoroutine(Reduce(reduceTime));
            float timeToWait = playerSource.GetMultitool().GetMultiToolMine().GetMineTime();
            // If the player looks away first, OnHoverOut cancels this call.
            Invoke("FinishMining", timeToWait);
            playerAnimations.AnimateRecolt(true);
        }

        /// <summary>
        /// Loops until StopAllCoroutines in FinishMining or OnHoverOut stops it. Each pass after
        /// the first rotates the object by a random 90 to 180 degrees and shrinks it.
        /// </summary>
        private IEnumerator Reduce(float timeRepeat)
        {
            while (true)
            {
                if (firstReduceDelay)
                {
                    Vector3 beforeScale = gameObject.transform.localScale;
                    gameObject.transform.Rotate(0f, Random.Range(90, 180), 0f);
                    gameObject.transform.localScale = new Vector3(beforeScale.x * reduceRatio, beforeScale.y * reduceRatio, beforeScale.z * reduceRatio);
                    // Each step also adds 1 - 0.94 = 0.06 to the radius of any sphere or capsule
                    // collider.
                    if (gameObject.GetComponent<SphereCollider>() != null) { gameObject.GetComponent<SphereCollider>().radius += (1f - reduceRatio); }
                    if (gameObject.GetComponent<CapsuleCollider>() != null) { gameObject.GetComponent<CapsuleCollider>().radius += (1f - reduceRatio); }
                }
                firstReduceDelay = true;
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        private void FinishMining()
        {
            StopAllCoroutines();
            // The gap is 50 seconds after OnAction, so this passes when the mine time is below 50.
            if ((timeMineStarted - timeMineStoped) > playerSource.GetMultitool().GetMultiToolMine().GetMineTime()) // continued to mine for the needed time
            {
                playerSource.GetMultitool().GetMultiToolMine().Mine(false, true);
                // Reset here so the next mining attempt again waits one interval before shrinking.
                firstReduceDelay = false;
                itemWorldDisplayer.Hide();
                playerAnimations.AnimateRecolt(false);
                if (GetComponent<WorldObjectAssociated>() != null)
                {
                    WorldObject wo = GetComponent<WorldObjectAssociated>().GetWorldObject();
                    if(wo != null)
                    {
                        playerSource.GetPlayerBackpack().GetInventory().AddItem(wo);
                        // Clearing the flag makes the mined object persist in the backpack.
                        wo.SetDontSaveMe(false);
                    }

                }
                Destroy(gameObject);
            }
        }

        public override void OnHover()
        {
            WorldObjectAssociated worldObjectAssociated = GetComponent<WorldObjectAssociated>();
            if (worldObjectAssociated == null)
            {
                return;
            }
            InitIfNeeded();
            string finalString = Readable.GetGroupName(worldObjectAssociated.GetWorldObject().GetGroup());
            // The text is oriented toward the player object, not toward its camera.
            itemWorldDisplayer.ShowTo(finalString, gameObject.transform.position, playerSource.gameObject);
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            // Records when mining stopped. FinishMining is cancelled on the next line, so only a
            // later attempt could read it.
            timeMineStoped = Time.time;
            CancelInvoke("FinishMining");
            StopAllCoroutines();
            itemWorldDisplayer.Hide();
            playerAnimations.AnimateRecolt(false);
            playerSource.GetMultitool().GetMultiToolMine().Mine(false, true) ;
            base.OnHoverOut();
        }
    }
}
