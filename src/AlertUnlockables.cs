using Michsky.UI.ModernUIPack;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{

    // allow to signal goals
    public class AlertUnlockables : MonoBehaviour
    {
        // datas
        private float checkEvery = 2f;
        /// <summary>
        /// Groups already reported; a group is announced only the first time it is seen unlocked.
        /// </summary>
        private List<Group> previouslyKnowUnlockedGroups = new List<Group>();
        List<DataConfig.WorldUnitType> worldUnitsToCheck;
        bool hasInited = false;
        private UnlockingHandler unlockingHandler;

        // mehtods
        // Start is called before the first frame update
        void Start()
        {
            unlockingHandler = Managers.GetManager<UnlockingHandler>();

            // in 1 second in order to let initialisation of groups etc
            Invoke("LaunchAlertCheck", 1f);
        }

        private void LaunchAlertCheck()
        {
            // init the list of units to check
            worldUnitsToCheck = new List<DataConfig.WorldUnitType>() { DataConfig.WorldUnitType.Heat, DataConfig.WorldUnitType.Oxygen ,DataConfig.WorldUnitType.Pressure,
                DataConfig.WorldUnitType.Plants, DataConfig.WorldUnitType.Insects, DataConfig.WorldUnitType.Animals,DataConfig.WorldUnitType.Biomass
                , DataConfig.WorldUnitType.Terraformation};

            // temporary to avoid the effect on alerts
            if (!Application.isEditor)
            {
                // Outside the editor, games with everything unlocked or free craft get no unlock
                // alerts at all.
                if (Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetEverythingUnlocked())
                {
                    return;
                }

                if (Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft())
                {
                    return;
                }
            }
            // actionner
            StartCoroutine(CheckIfNewUnlockableUnlocked(checkEvery));
        }

        /// <summary>
        /// The first pass only records groups already unlocked at load without any popup; later
        /// passes announce newly unlocked ones.
        /// </summary>
        IEnumerator CheckIfNewUnlockableUnlocked(float timeRepeat)
        {
            while (true)
            {
                // for each unit
                foreach (DataConfig.WorldUnitType type in worldUnitsToCheck)
                {
                    foreach (Group group in unlockingHandler.GetUnlockableGroupsUnderUnit(type))
                    {
                        // if the group was not previously know
                        if (!previouslyKnowUnlockedGroups.Contains(group))
                        {
                            if (hasInited)
                            {
                                // show comminication
                                Managers.GetManager<PopupsHandler>().PopNewUnlockable(group, false);
                            }
                            previouslyKnowUnlockedGroups.Add(group);
                        }
                    }
                } // end of check
                // Set after the full first pass, so groups known at load are never announced.
                hasInited = true;

                // repeat of alway
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        /// <summary>
        /// Stops the repeating check; nothing here restarts it.
        /// </summary>
        public void TotallyStopAlerts()
        {
            StopAllCoroutines();
        }
    }
}
