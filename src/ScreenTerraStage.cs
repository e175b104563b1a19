/*
 * Displays the current and next global terraformation stages with their images and names, plus the
 * completion percentage toward the next stage. Enabling starts a refresh coroutine at
 * updateInterval seconds, raised to at least 0.1, and disabling stops it. The percentage updates
 * on every tick. Images and names are rewritten only when the current stage object changes.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class ScreenTerraStage : MonoBehaviour
    {
        public float updateInterval;
        private TerraformStagesHandler terraformStagesHandler;
        public Image currentStageImage;
        public TextMeshProUGUI currentStageName;
        public Image nextStageImage;
        public TextMeshProUGUI nextStageName;
        public TextMeshProUGUI percentageProcess;
        private TerraformStage previousCurrentStage;

        private void OnEnable()
        {
            terraformStagesHandler = Managers.GetManager<TerraformStagesHandler>();
            if (updateInterval <= 0.1f)
            {
                updateInterval = 0.1f;
            }
            StartCoroutine(RefreshDisplay(updateInterval));
        }

        private IEnumerator RefreshDisplay(float timeRepeat)
        {
            while (true)
            {
                RefreshDisplay();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        private void RefreshDisplay()
        {
            TerraformStage currentStage = terraformStagesHandler.GetCurrentGlobalStage();
            TerraformStage nextStage = terraformStagesHandler.GetNextGlobalStage();
            // When either stage is missing, nothing is updated, not even the percentage.
            if (currentStage == null || nextStage == null)
                return;

            // Formatted with two decimals, so 12.3456 shows as 12.35%.
            percentageProcess.text = terraformStagesHandler.GetNextGlobalStageCompletion().ToString("F2") + "%";
            // Compares references with the stage seen on the last update. The first update always
            // goes through, because previousCurrentStage starts null.
            if (currentStage == previousCurrentStage)
                return;

            previousCurrentStage = currentStage;
            currentStageImage.sprite = currentStage.GetStageImage();
            currentStageName.text = Readable.GetTerraformStageName(currentStage);
            nextStageImage.sprite = nextStage.GetStageImage();
            nextStageName.text = Readable.GetTerraformStageName(nextStage);
        }

        private void OnDisable()
        {
            StopAllCoroutines();
        }

    }
}
