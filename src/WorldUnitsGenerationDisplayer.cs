/*
 * Periodically shows each configured world unit's per-second rate in its text field, with "/s"
 * added, using a coroutine started on enable.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace SpaceCraft
{
    public class WorldUnitsGenerationDisplayer : MonoBehaviour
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
            // An interval of exactly 0 becomes 1 second.
            if (updateInterval.Equals(0))
            {
                updateInterval = 1f;
            }
            // Each enable starts another coroutine, which runs until the component stops them.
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
                            // The unit formats its own per-second value, and "/s" marks it as a
                            // rate.
                            textFields[i].text = unit.GetDisplayStringForValue(unit.GetCurrentValuePersSec()) + "/s";
                        }
                    }
                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }
    }
}
