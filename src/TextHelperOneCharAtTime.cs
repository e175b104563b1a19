/*
 * Reveals a string one character at a time in a TextMeshPro label. StartWriting stores the text
 * and interval and enables the component. Update then shows one more character each time the
 * interval has passed, and disables itself once the whole string is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SpaceCraft
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class TextHelperOneCharAtTime : MonoBehaviour
    {

        int textIndex;
        string textToWrite;
        float lastTimeCharWriten;
        float writingInterval;
        TextMeshProUGUI textContainer;

        void Start()
        {
            Init();
        }


        /// <summary>
        /// Runs only once, guarded by textContainer. StartWriting calls it too, since it may run
        /// before Start.
        /// </summary>
        void Init()
        {
            if (textContainer != null)
            {
                return;
            }

            textContainer = GetComponent<TextMeshProUGUI>();

            textContainer.text = "";

            // normally we must reinit the state but since we disable it ...
            this.enabled = false;
        }


        private void Update()
        {
            // For "Hi" the label shows "H", then "Hi". On the third tick textIndex is 3, which is
            // greater than 2, so writing stops.
            if (Time.time > lastTimeCharWriten + writingInterval)
            {
                // An empty string stops on the first tick without writing anything.
                if (textIndex > textToWrite.Length)
                {
                    this.enabled = false;
                    return;
                }

                textContainer.text = textToWrite.Substring(0, textIndex);

                lastTimeCharWriten = Time.time;
                textIndex++;
            }
        }


        public void StartWriting(float _writingInterval, string _textToWrite)
        {
            Init();

            if (textContainer == null)
            {
                return;
            }

            // normally we must reinit the state but since we disable it ...
            textContainer.text = "";

            this.enabled = true;
            // Starting at 1 means the first tick already shows one character.
            textIndex = 1;
            // Moving the last-write time far into the past makes the first character appear on the
            // next Update without waiting a full interval.
            lastTimeCharWriten = Time.time - 1000;

            writingInterval = _writingInterval;
            textToWrite = _textToWrite;
        }
    }
}
