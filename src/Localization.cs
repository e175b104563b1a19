/*
 * Loads a star-separated localization CSV from Resources once into a table keyed first by language
 * and then by string code, and answers lookups against the current language, falling back to the
 * default language. The setters for the CSV name and the allowed languages only affect the next
 * load, because LoadLocalization returns early after a successful load; after that, SetLangage
 * only changes which column is read. The language-list methods filter the table's columns by
 * availableLanguages.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace SpaceCraft
{
    public static class Localization
    {
        static string defaultLanguage = "english";
        static string currentLangage = defaultLanguage;
        static string csvFileName = "Localization";
        /// <summary>
        /// Stays null until SetAvailableLanguages is called or the first load fills it with the
        /// built-in list.
        /// </summary>
        static List<string> availableLanguages = null;

        static Dictionary<string, Dictionary<string, string>> localizationDictionary = null;
        static bool hasLoadedSuccesfully = false;

        /// <summary>
        /// Clearing the table when play mode starts makes the next LoadLocalization rebuild it,
        /// even if static fields kept their values from an earlier session.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        static void ReInitOnEnterPlayMode()
        {
            localizationDictionary = null;
        }
        static void InitDefaultAvailableLanguages()
        {
            // A list already given through SetAvailableLanguages is kept and not replaced.
            if (availableLanguages != null) return;
            availableLanguages = new List<string>();
            availableLanguages.Add("english");
            availableLanguages.Add("french");
            availableLanguages.Add("russian");
            availableLanguages.Add("schinese");
            availableLanguages.Add("tchinese");
            availableLanguages.Add("german");
            availableLanguages.Add("portuguese");
            availableLanguages.Add("spanish");
            availableLanguages.Add("koreana");
            availableLanguages.Add("japanese");
            availableLanguages.Add("turk");
        }
        public static void SetAvailableLanguages(List<string> _availableLanguages)
        {
            availableLanguages = _availableLanguages;
        }
        public static void SetCsvName(string _csvFileName)
        {
            csvFileName = _csvFileName;
        }

        public static void SetLangage(string langage)
        {
            currentLangage = langage;
            LoadLocalization();
        }

        private static void LoadLocalization()
        {
            if (localizationDictionary != null && hasLoadedSuccesfully) return; // Already loaded
            
            if (Application.isEditor)
            {
                Debug.Log("Localization load : " + currentLangage + " (" + csvFileName + ".csv)");
            }
            InitDefaultAvailableLanguages();

            // The flag stays false if the file is missing or badly formatted, so lookups then
            // return an empty string and each later call tries the load again.
            hasLoadedSuccesfully = false;
            localizationDictionary = new Dictionary<string, Dictionary<string, string>>();

            TextAsset csvFile = (TextAsset)Resources.Load(csvFileName);
            if (csvFile == null)
            {
                Debug.Log("! Alert ! Localization : Cant find the file " + csvFileName);
                return;
            }
            if (!csvFile.text.Contains("*"))
            {
                Debug.Log("! Alert ! Localization : There is no * in file, there must be a formating problem");
                return;
            }

            // Row 0 holds the language identifiers. In every row the first cell is the string
            // code, and cell i is the text for the language in header column i. For example,
            // header code*english*french and row HELLO*Hi*Salut store english[HELLO]=Hi and
            // french[HELLO]=Salut.
            string[] lines = csvFile.text.Split("\n"[0]);
            string[] headersSplitted = lines[0].Trim().Split("*"[0]);

            foreach (string head in lines[0].Trim().Split("*"[0]))
            {
                localizationDictionary[head] = new Dictionary<string, string>();
            }

            headersSplitted = lines[0].Trim().Split("*"[0]);
            foreach (string line in lines)
            {
                string[] valuesSplitted = line.Trim().Split("*"[0]);
                int ind = 0;

                foreach (string value in valuesSplitted)
                {
                    string header = headersSplitted[ind];
                    localizationDictionary[header][valuesSplitted[0]] = value;
                    ind += 1;
                }
            }
            hasLoadedSuccesfully = true;
        }

        public static string GetLocalizedString(string stringCode)
        {
            LoadLocalization();
            if (!hasLoadedSuccesfully) return "";
            // A code that is missing from the current column but present in the default one
            // returns the default text, so an untranslated string shows in the default language
            // rather than as blank.
            if (localizationDictionary.ContainsKey(currentLangage) && localizationDictionary[currentLangage].ContainsKey(stringCode))
            {
                return localizationDictionary[currentLangage][stringCode];
            }
            else if (localizationDictionary[defaultLanguage].ContainsKey(stringCode))
            {
                return (localizationDictionary[defaultLanguage][stringCode]);
            }
            if (Application.isEditor)
            {
                Debug.Log("/!\\ LOCALIZED STRING NOT FOUND ! : " + stringCode);
            }
            return "";
        }

        public static void SetLangageFromLocalizedString(string langageLocalized)
        {
            string newLangage = defaultLanguage;
            // Matches against the display name stored in each column's LANGUAGE row; if nothing
            // matches, the default language is set.
            foreach (KeyValuePair<string, Dictionary<string, string>> entry in localizationDictionary)
            {
                if (localizationDictionary[entry.Key]["LANGUAGE"] == langageLocalized)
                {
                    newLangage = entry.Key;
                    break;
                }
            }
            SetLangage(newLangage);
        }

        public static string GetLangageFromLocalizedString(string langageLocalized)
        {
            foreach (KeyValuePair<string, Dictionary<string, string>> entry in localizationDictionary)
            {
                if (localizationDictionary[entry.Key]["LANGUAGE"] == langageLocalized)
                {
                    return entry.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Both list methods walk the same table with the same filter, so index i in this list and
        /// index i in GetLangagesIdentifiers name the same language.
        /// </summary>
        public static List<string> GetLangagesLocalized()
        {
            LoadLocalization();
            List<string> localizedLangagesList = new List<string>();
            foreach (KeyValuePair<string, Dictionary<string, string>> entry in localizationDictionary)
            {
                if (availableLanguages.Contains(entry.Key))
                {
                    localizedLangagesList.Add(localizationDictionary[entry.Key]["LANGUAGE"]);
                }
            }
            return localizedLangagesList;
        }

        public static List<string> GetLangagesIdentifiers()
        {
            LoadLocalization();
            List<string> localizedLangagesList = new List<string>();
            foreach (KeyValuePair<string, Dictionary<string, string>> entry in localizationDictionary)
            {
                if (availableLanguages.Contains(entry.Key))
                {
                    localizedLangagesList.Add(entry.Key);
                }
            }
            return localizedLangagesList;
        }

        public static string GetDefaultLangageCode()
        {
            return defaultLanguage;
        }
    }
}
