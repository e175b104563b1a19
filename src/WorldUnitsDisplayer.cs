using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// Periodically copies the current value of each configured world unit into its text field,
    /// using a coroutine that starts on enable and stops on disable.
    /// </summary>
    public class WorldUnitsDisplayer : MonoBehaviour
    {
        public float updateInterval;
        public List<TextMeshProUGUI> textFields;
        /// <summary>
        /// Matched to textFields by index, so it needs at least as many entries as textFields.
        /// </summary>
        public List<DataConfig.WorldUnitType> correspondingUnit;

        private WorldUnitsHandler worldUnitsHandler;

        void OnEnable()
        {
            worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            // An interval of exactly 0 becomes 0.1 seconds.
            if (updateInterval.Equals(0))
            {
                updateInterval = 0.1f;
            }
            StartCoroutine(RefreshDisplay(updateInterval));
        }

        IEnumerator RefreshDisplay(float timeRepeat)
        {
            while (true)
            {
                if (worldUnitsHandler != null)
                {
                    for (int i = 0; i < textFields.Count; i++)
                    {
                        var unit = worldUnitsHandler.GetUnit(correspondingUnit[i]);
                        // Units that the handler cannot find leave their text field unchanged.
                        if(unit != null)
                        {
                            textFields[i].text = unit.GetValueString();
                        }
                    }
                }
                // Waits in scaled game time.
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        void OnDisable()
        {
            StopAllCoroutines();
        }
    }
}
