/*
 * Drives the HUD overlay: a coordinate readout of a tracked object, a bottom-right status line and
 * a temporary hint text. Start caches the settings and player components and launches a coroutine
 * that refreshes the HUD every 0.2 seconds. Meanwhile Update counts frames, so each refresh can
 * turn the count into a frame rate and then reset it. The hint text is shown through
 * DisplayInfoText and hidden either by a timed Invoke or by the cleaning methods.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace SpaceCraft
{
    public class BaseHudHandler : MonoBehaviour
    {
        public TextMeshProUGUI hoverText;
        public GameObject subjectPositionDecoration;
        public TextMeshProUGUI textPositionDecoration;
        public TextMeshProUGUI textBottomRight;

        private GameSettingsHandler gameSettingsHandler;
        private PlayerCanAct playerCanAct;
        private PlayerMovable playerMovable;
        private float updateHudEvery = .2f;
        /// <summary>
        /// Incremented once per frame by Update and reset to zero by each UpdateHud call.
        /// </summary>
        private int framesSinceLastHudUpdate;
        private bool hasMods;
        private float fpsSampleCount;
        private float totalFps;
        private float averageFps;
        private int hudUpdated;
        public bool showAverageFps;

        public void Start()
        {
            hoverText.gameObject.SetActive(false);
            gameSettingsHandler = Managers.GetManager<GameSettingsHandler>();
            playerCanAct = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerCanAct();
            playerMovable = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerMovable();

            StartCoroutine(UpdateHudCoroutine(updateHudEvery));
            // Looks for a BepInEx plugins folder beside the game's data folder. Any file or
            // subfolder inside it marks the session as modded.
            string modsPath = System.IO.Path.GetDirectoryName(Application.dataPath) + "\\BepInEx\\plugins";
            if (System.IO.Directory.Exists(modsPath))
            {
                string[] files = System.IO.Directory.GetFileSystemEntries(modsPath);
                hasMods = files.Length != 0;
            }
        }

        private void Update()
        {
            framesSinceLastHudUpdate++;
        }

        private IEnumerator UpdateHudCoroutine(float timeRepeat)
        {
            while (true)
            {
                UpdateHud();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        public void UpdateHud()
        {
            // Without a tracked object the whole refresh is skipped, including the frame counter
            // reset.
            if (subjectPositionDecoration == null)
                return;

            if (GameConfig.IsTrailerBuild)
            {
                textPositionDecoration.text = "";
                textBottomRight.text = "";
                return;
            }

            Vector3 position = subjectPositionDecoration.transform.position;
            textPositionDecoration.text = Mathf.Round(position.x).ToString();
            textPositionDecoration.text += ":" + Mathf.Round(position.y).ToString();
            textPositionDecoration.text += ":" + Mathf.Round(position.z).ToString();

            textBottomRight.text = "Early Access - v" + Application.version + " ";
            if (GameConfig.IsPrologue)
            {
                textBottomRight.text += " - Prologue";
            }
            // Frames counted since the last refresh are divided by the 0.2 second period, so 12
            // frames give 60 fps.
            float fps = framesSinceLastHudUpdate / updateHudEvery;
            textBottomRight.text += "(" + QualitySettings.GetQualityLevel().ToString() + " : " + fps.ToString() + ")";
            framesSinceLastHudUpdate = 0;
            if (showAverageFps)
            {
                // A running mean over every refresh since start, written to the log on every tenth
                // refresh.
                fpsSampleCount++;
                totalFps += fps;
                averageFps = totalFps / fpsSampleCount;
                textBottomRight.fontSize = 25;
                textBottomRight.text += "Avg fps : " + averageFps.ToString();
                hudUpdated++;
                if (hudUpdated % 10 == 0)
                    Debug.Log("Avg fps : " + Time.time.ToString() + " : " + averageFps.ToString());
            }
            if (gameSettingsHandler.GetCurrentGameSettings().GetFreeCraft())
            {
                textBottomRight.text += " - Creative Mode";
            }
            if (playerMovable.GetFlyMode())
            {
                textBottomRight.text += " - Fly Mode";
            }
            if (hasMods)
            {
                textBottomRight.text += " - Modded";
            }
        }

        public void DisplayCursorText(string _localizationCode, float _timeStayDisplayer = 3f, string _moreText = "")
        {
            DisplayInfoText(_localizationCode, _timeStayDisplayer, _moreText);
        }

        public void DisplayCursorText(string _localizationCode, float _timeStayDisplayer, Group _group)
        {
            DisplayInfoText(_localizationCode, _timeStayDisplayer, Readable.GetGroupName(_group));
        }

        public void DisplayInfoText(string _localizationCode, float _timeStayDisplayer, string _moreText = "")
        {
            hoverText.gameObject.SetActive(true);
            hoverText.text = Localization.GetLocalizedString(_localizationCode);
            hoverText.text += " " + _moreText;
            // Cancels every pending Invoke on this component, so a hide scheduled for an earlier
            // message cannot cut this one short. A duration of zero or less leaves the text up
            // until it is cleaned explicitly.
            CancelInvoke();
            if (_timeStayDisplayer > 0)
            {
                Invoke("CleanCursorText", _timeStayDisplayer);
            }
        }

        public void CleanCursorText()
        {
            if (hoverText != null)
                hoverText.gameObject.SetActive(false);
        }

        public void CleanCursorTextIfCode(string _localizationCode)
        {
            // Hides the text only if it still contains this code's localized string, so a newer,
            // different message stays visible.
            if (hoverText.text.Contains(Localization.GetLocalizedString(_localizationCode)))
            {
                CleanCursorText();
            }
        }

        private void OnDisable()
        {
            if (showAverageFps)
            {
                Debug.Log("Total fps : " + totalFps.ToString());
            }
        }

    }
}
