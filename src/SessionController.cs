using System.Collections;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// component to handle what's going on when launching scene for start or loading a game
    /// </summary>
    public class SessionController : MonoBehaviour
    {
        /// <summary>
        /// 15 min gives 900 s. The hidden save starts at 450 s, so saves alternate every 450 s:
        /// hidden at 450, normal at 900, hidden at 1350.
        /// </summary>
        private float autoSaveIntervalInMin = 15;
        private void Awake()
        {
            // The language is set in Awake, so it is in place before Start loads any data.
            Localization.SetAvailableLanguages(GameConfig.TranslatedLangages);
            Localization.SetCsvName("LocalizationSpaceCrafter");
            // Can't use the langages from the csv since their isn't all, use a public variable
            // it doesn't work with lower case names for setting language, maybe an issue of the library newly updated
            int lastLanguageUsed = GameOptionsUtility.GameOption.Get<GameOptionsUtility.GeneralOption>().language;
            // The stored option is an index into the identifier list and must be within its range.
            Localization.SetLangage(Localization.GetLangagesIdentifiers()[lastLanguageUsed]);
        }

        void Start()
        {
            // Load for the first time from the static data
            //    /!\ WARNING !! saved game file should not contain any game static data 
            // Saving game should only occurs when needed ! Must be a very efficient process

            TokensHandler.SetIsTradingActivated(false);
            Managers.GetManager<StaticDataHandler>().LoadStaticData();
            // Saved data is loaded after static data, since save files hold no static data.
            Managers.GetManager<SavedDataHandler>().LoadSavedData();

            // there's actually a double save, because the first call of the autosave will occurs after x time,
            // we start an hidden save at half of that time, since we know the interval of the autosave

            StartCoroutine(AutoSave(autoSaveIntervalInMin * 60));
            // Invoke uses the method name as a string, so renaming StartHiddenAutoSave would stop
            // the hidden save without a compile error.
            Invoke("StartHiddenAutoSave", autoSaveIntervalInMin * 60 / 2);

            PlayerGaugesHandler playerGauges = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerGaugesHandler();
            // This needs LoadSavedData to have run above.
            JsonablePlayerState lastDataLoaded = Managers.GetManager<SavedDataHandler>().GetLastLoadedPlayerData();
            playerGauges.StartGaugesConsumption();
            playerGauges.GetPlayerGaugeOxygen().SetValueOnInit(lastDataLoaded.GetPlayerGaugeOxygen());
            playerGauges.GetPlayerGaugeThirst().SetValueOnInit(lastDataLoaded.GetPlayerGaugeThirst());
            playerGauges.GetPlayerGaugeHealth().SetValueOnInit(lastDataLoaded.GetPlayerGaugeHealth());

            //debug to not call the function on every game mode
            if (Managers.GetManager<PlanetLoader>() != null)
            {
                Managers.GetManager<PlanetLoader>().LoadPlanet("Prime");
            }

            Managers.GetManager<WorldRandomizer>().Init();

            // tutorial handler is the one that have to call on session data complete
            Managers.GetManager<TutorialHandler>().StartTutorial();
            GameOptionsUtility.GameOptions.Apply();
        }


        IEnumerator CallMetrics(float timeRepeat)
        {
            while (true)
            {
                Metrics.CallPlayerMetrics();
                yield return new WaitForSeconds(timeRepeat);
            }
        }
        IEnumerator AutoSave(float timeRepeat)
        {
            while (true)
            {
                // The wait comes first, so no save happens when the session starts.
                yield return new WaitForSeconds(timeRepeat);
                Managers.GetManager<SavedDataHandler>().SaveWorldData(null);
            }
        }

        IEnumerator AutoSaveHidden(float timeRepeat)
        {
            while (true)
            {
                yield return new WaitForSeconds(timeRepeat);
                Managers.GetManager<SavedDataHandler>().SaveWorldData(GameConfig.saveHiddenIdentifier);
            }
        }

        void StartHiddenAutoSave()
        {
            StartCoroutine(AutoSaveHidden(autoSaveIntervalInMin * 60));
        }
    }
}
