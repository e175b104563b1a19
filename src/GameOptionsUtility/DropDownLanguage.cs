/*
 * Binds a dropdown to the game language. On enable it fills the entries with localized language
 * names, selects the saved index and applies it. Each later selection switches the language by its
 * displayed name, refreshes all localized texts and saves the index.
 */
using SpaceCraft;
using UnityEngine;
using UnityEngine.UI;

namespace GameOptionsUtility
{
    [RequireComponent(typeof(Dropdown))]
    public class DropDownLanguage : MonoBehaviour
    {
        private void OnEnable()
        {
            Dropdown dropdown = GetComponent<Dropdown>();
            InitializeEntries(dropdown);
            dropdown.onValueChanged.AddListener(UpdateOptions);
            // The listener is already attached, so this assignment may trigger UpdateOptions when
            // the index changes; the explicit call below covers the case where it does not.
            dropdown.value = GameOption.Get<GeneralOption>().language;
            UpdateOptions(dropdown.value);
        }

        private void OnDisable()
        {
            GetComponent<Dropdown>().onValueChanged.RemoveListener(UpdateOptions);
        }

        public void InitializeEntries(Dropdown dropdown)
        {
            dropdown.options.Clear();
            // The saved value is an index into this list, so the list order decides which language
            // a saved index selects.
            foreach (string languageName in Localization.GetLangagesLocalized())
            {
                dropdown.options.Add(new Dropdown.OptionData(languageName));
            }
        }

        private void UpdateOptions(int value)
        {
            // The language is looked up by display text, so the entry text must be what the
            // localization lookup accepts.
            Localization.SetLangageFromLocalizedString(GetComponent<Dropdown>().options[value].text);
            // Passing true includes inactive objects, so hidden UI also shows the new language
            // once it appears.
            foreach (LocalizedText localizedText in FindObjectsOfType<LocalizedText>(true))
            {
                localizedText.UpdateTranslation();
            }
            GameOption.Get<GeneralOption>().language = value;
        }
    }
}
