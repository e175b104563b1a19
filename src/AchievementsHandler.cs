/*
 * Unlocks achievements from world progress and forwards them to Steam and GOG. When neither free
 * craft nor everything-unlocked is set, Start launches a coroutine that polls every five seconds.
 * Each poll checks terraform stages once world units are initialized, constructed and present
 * objects once world data is loaded, and all-time tokens once trading is activated. Every hit goes
 * through UnlockAchievemement, which records identifiers so each is sent at most once per
 * component lifetime. AchievementLocation triggers call the same method directly and bypass the
 * settings check.
 */
namespace SpaceCraft
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class AchievementsHandler : MonoBehaviour
    {
        /// <summary>
        /// Stage assets tested against current world values; each one maps to a single REACH_
        /// identifier in TerraStageVerifications.
        /// </summary>
        public TerraformStage stageSky;
        public TerraformStage stageClouds;
        public TerraformStage stageRain;
        public TerraformStage stageWater;
        public TerraformStage stageLakes;
        public TerraformStage stageMoss;
        public TerraformStage stageHerbs;
        public TerraformStage stageTrees;
        public TerraformStage stageInsects;
        public TerraformStage stageAtmosphere;
        public TerraformStage stageFish;
        public TerraformStage stageAmphibians;

        /// <summary>
        /// The groups from pod to trade platform are tested for construction, and the rest
        /// (resources, seeds, cells, drone) for presence among world objects. Both tree spreader
        /// groups unlock the same CRAFT_TREESPREADER.
        /// </summary>
        public GroupData groupPod;
        public GroupData groupLaunchPlatform;
        public GroupData groupBiodome;
        public GroupData groupFlowerSpreader;
        public GroupData groupTreeSpreader;
        public GroupData groupTreeSpreader2;
        public GroupData groupFoodGrower;
        public GroupData groupNuclear;
        public GroupData groupDnamanipulator;
        public GroupData groupGoldenSeed;
        public GroupData groupPulsarQuartz;
        public GroupData groupFusionCell;
        public GroupData groupFarm;
        public GroupData groupOreExtractor;
        public GroupData groupDrone;
        public GroupData groupAutocrafter;
        public GroupData groupTradePlatform;
        public GroupData groupIridium;
        public GroupData groupOsmium;
        public GroupData groupZeolite;



        /// <summary>
        /// Seconds between polls; the wait comes before the checks, so the first check happens one
        /// full interval after Start.
        /// </summary>
        private float autoCheckEvery = 5f;
        /// <summary>
        /// Identifiers already sent; it starts empty each time the component is created, and
        /// nothing shown here fills it from saved data.
        /// </summary>
        private List<AchievementsData.Ids> unlockedAchievements = new List<AchievementsData.Ids>();
        /// <summary>
        /// Refetched on every poll rather than once in Start; TerraStageVerifications reads this
        /// field and depends on that fetch having just happened.
        /// </summary>
        private WorldUnitsHandler worldUnitsHandler;
        /// <summary>
        /// Cursor passed by ref to WorldObjectsHandler.HasNewConstructed, which may advance it;
        /// starts at zero, so the first loaded poll compares against zero.
        /// </summary>
        private float indexConstructed;

        /// <summary>
        /// Under free craft or everything-unlocked no polling starts, so stage, craft, find and
        /// token achievements are never awarded, while location triggers still unlock theirs.
        /// </summary>
        private void Start()
        {
            if (!Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft()
            && !Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetEverythingUnlocked())
            {
                this.StartCoroutine(this.AutoCheckSuccess());
            }
        }

        /// <summary>
        /// A call with an identifier already in the list does nothing, which lets the polling loops
        /// call this every five seconds for conditions that stay true.
        /// </summary>
        public void UnlockAchievemement(AchievementsData.Ids _pAchievement)
        {
            if (!this.unlockedAchievements.Contains(_pAchievement))
            {
                string achievementStringId = _pAchievement.ToString();
              
                // Both platform calls come before recording; in the prologue build each returns
                // early, yet the identifier is still recorded and never retried.
                SteamAchievements.UnLockSteamAchievement(achievementStringId);
                GogAchievements.UnLockGogAchievement(achievementStringId);

                this.unlockedAchievements.Add(_pAchievement);
            }
        }

        /// <summary>
        /// Loops for as long as the coroutine lives; each section has its own readiness guard, so
        /// one system not being ready does not skip the others.
        /// </summary>
        private IEnumerator AutoCheckSuccess()
        {
            while (true)
            {
                yield return new WaitForSeconds(this.autoCheckEvery);
                this.worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
                if (this.worldUnitsHandler != null && this.worldUnitsHandler.AreUnitsInited())
                {
                    this.TerraStageVerifications();
                }

                if (WorldObjectsHandler.GetHasLoadedData())
                {
                    this.CraftedVerifications();
                }

                if (TokensHandler.GetIsTradingActivated())
                {
                    this.TokensVerifications();
                }
            }
        }

        /// <summary>
        /// Every stage is tested independently, so several REACH_ identifiers can unlock in one
        /// poll.
        /// </summary>
        private void TerraStageVerifications()
        {
            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageSky))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_BLUE_SKY);
            }
            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageClouds))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_CLOUDS);
            }
            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageRain))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_RAIN);
            }
            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageWater))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_WATER);
            }
            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageLakes))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_LAKES);
            }
            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageMoss))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_MOSS);
            }
            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageHerbs))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_HERBS);
            }
            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageTrees))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_TREES);
            }

            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageInsects))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_INSECTS);
            }
            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageAtmosphere))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_ATMOSPHERE);
            }
            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageFish))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_FISH);
            }
            if (this.worldUnitsHandler.IsWorldValuesAreBetweenStages(this.stageAmphibians))
            {
                this.UnlockAchievemement(AchievementsData.Ids.REACH_AMPHIBIANS);
            }
        }

        private void CraftedVerifications()
        {
            // Construction checks run only when HasNewConstructed reports a change through the
            // cursor, so unchanged worlds are not rescanned; the FOUND_ checks below sit outside
            // this guard and run on every poll.
            if (WorldObjectsHandler.HasNewConstructed(ref this.indexConstructed))
            {
                if (WorldObjectsHandler.HasConstructedGroup(this.groupPod))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_POD);
                }

                if (WorldObjectsHandler.HasConstructedGroup(this.groupBiodome))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_BIODOME);
                }

                if (WorldObjectsHandler.HasConstructedGroup(this.groupLaunchPlatform))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_LAUNCHPAD);
                }

                if (WorldObjectsHandler.HasConstructedGroup(this.groupFlowerSpreader))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_FLOWERSPREADER);
                }

                if (WorldObjectsHandler.HasConstructedGroup(this.groupTreeSpreader))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_TREESPREADER);
                }
                // Second group for the same identifier; if both are built, the later call is
                // ignored by the recorded list.
                if (WorldObjectsHandler.HasConstructedGroup(this.groupTreeSpreader2))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_TREESPREADER);
                }

                if (WorldObjectsHandler.HasConstructedGroup(this.groupFoodGrower))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_FOODGROWER);
                }

                if (WorldObjectsHandler.HasConstructedGroup(this.groupNuclear))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_NUCLEAR);
                }
                if (WorldObjectsHandler.HasConstructedGroup(this.groupDnamanipulator))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_DNA);
                }
                
                if (WorldObjectsHandler.HasConstructedGroup(this.groupFarm))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_FARM);
                }
                if (WorldObjectsHandler.HasConstructedGroup(this.groupOreExtractor))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_OREEXCTRACTOR);
                }

                if (WorldObjectsHandler.HasConstructedGroup(this.groupAutocrafter))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_AUTOCRAFTER);
                }
                if (WorldObjectsHandler.HasConstructedGroup(this.groupTradePlatform))
                {
                    this.UnlockAchievemement(AchievementsData.Ids.CRAFT_TRADEPLATFORM);
                }
            }

            // Presence checks use HasObjectInWorldObjects instead of HasConstructedGroup.
            if (WorldObjectsHandler.HasObjectInWorldObjects(this.groupIridium))
            {
                this.UnlockAchievemement(AchievementsData.Ids.FOUND_IRIDIUM);
            }
            if (WorldObjectsHandler.HasObjectInWorldObjects(this.groupOsmium))
            {
                this.UnlockAchievemement(AchievementsData.Ids.FOUND_OSMIUM);
            }
            if (WorldObjectsHandler.HasObjectInWorldObjects(this.groupZeolite))
            {
                this.UnlockAchievemement(AchievementsData.Ids.FOUND_ZEOLITE);
            }
            if (WorldObjectsHandler.HasObjectInWorldObjects(this.groupGoldenSeed))
            {
                this.UnlockAchievemement(AchievementsData.Ids.FOUND_GOLDENSEED);
            }
            if (WorldObjectsHandler.HasObjectInWorldObjects(this.groupPulsarQuartz))
            {
                this.UnlockAchievemement(AchievementsData.Ids.FOUND_PULSARQUARTZ);
            }
            if (WorldObjectsHandler.HasObjectInWorldObjects(this.groupFusionCell))
            {
                this.UnlockAchievemement(AchievementsData.Ids.FOUND_FUSIONCELL);
            }
            if (WorldObjectsHandler.HasObjectInWorldObjects(this.groupDrone))
            {
                this.UnlockAchievemement(AchievementsData.Ids.FOUND_DRONE);
            }
        }

        /// <summary>
        /// Thresholds are strict: at exactly 100 all-time tokens nothing unlocks, while at 1001
        /// both TOKENS_TOTAL_100 and TOKENS_TOTAL_1000 unlock in the same poll. The total is
        /// fetched again for each comparison.
        /// </summary>
        private void TokensVerifications()
        {

            if(TokensHandler.GetAllTimeTokensNumber() > 100)
            {
                this.UnlockAchievemement(AchievementsData.Ids.TOKENS_TOTAL_100);
            }

            if(TokensHandler.GetAllTimeTokensNumber() > 1000)
            {
                this.UnlockAchievemement(AchievementsData.Ids.TOKENS_TOTAL_1000);
            }

            if(TokensHandler.GetAllTimeTokensNumber() > 10000)
            {
                this.UnlockAchievemement(AchievementsData.Ids.TOKENS_TOTAL_10000);
            }

            if(TokensHandler.GetAllTimeTokensNumber() > 100000)
            {
                this.UnlockAchievemement(AchievementsData.Ids.TOKENS_TOTAL_100000);
            }
        }

    }
}
