/*
 * Shows a localized label followed by the current value of a terraform stage, as floating text in
 * front of the player while the object is hovered. The player, text displayer and camera are held
 * in static fields. They are resolved once, on the first hover of any instance, and then shared by
 * all instances.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class ActionDisplayTextAndTerraValu : Actionnable
    {
        public string localizedStringId;
        public TerraformStage terraStage;
        private static TextWorldDisplayer textWorldDisplayer;
        private static PlayerMainController playerSource;
        private static GameObject cameraGameObject;


        /// <summary>
        /// Runs only while playerSource is null, so the three lookups happen once for all
        /// instances.
        /// </summary>
        private void InitIfNeeded()
        {
            if (playerSource == null)
            {
                playerSource = Managers.GetManager<PlayersManager>().GetActivePlayerController();
                textWorldDisplayer = Managers.GetManager<DisplayersHandler>().GetTextWorldDisplayer();
                cameraGameObject = playerSource.gameObject.GetComponentInChildren<Camera>().gameObject;
            }
        }

        public override void OnHover()
        {
            InitIfNeeded();
            string valueText = Localization.GetLocalizedString(localizedStringId);
            string measure = Managers.GetManager<WorldUnitsHandler>().GetDisplayStringUnitForTerraStage(terraStage);
            // For example, a label "Oxygen" and a measure "12 ppm" display as "Oxygen : 12 ppm".
            string finalStr = valueText + " : " + measure;
            // Placed 1.5 units along the player's aim ray and oriented toward the cached camera.
            textWorldDisplayer.ShowTo(finalStr, playerSource.GetAimController().GetAimRay().GetPoint(1.5f), cameraGameObject, true);
        }

        public override void OnHoverOut()
        {
            textWorldDisplayer.Hide();
        }

        private void OnDestroy()
        {
            // Guarded because the static displayer is only set after some instance has been
            // hovered.
            if (textWorldDisplayer != null) textWorldDisplayer.Hide();
        }
    }
}
