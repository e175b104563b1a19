/*
 * Manages the construction ghost. SetNewGhost spawns a ghost copy of a constructible when the
 * backpack holds the recipe ingredients or free craft is on. InputOnRotateObject turns the ghost,
 * and InputOnAction places it and pays for it. At most one ghost exists at a time; the ghost field
 * holds it and is cleared once Place returns a built object. Placing also plays a sound, a short
 * construct animation and a dissolve effect. With the accessibility key held, it starts a new
 * ghost of the same group for chain building.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerBuilder : MonoBehaviour
    {
        private GroupConstructible ghostGroupConstructible;
        private ConstructibleGhost ghost;
        private float timeCreatedGhost;
        private GroupConstructible previousGroupConstructed;
        /// <summary>
        /// Counts rotate inputs that each arrive within 0.33 s of the previous one. Past 25 such
        /// inputs, a quick-rotate hint is shown.
        /// </summary>
        private int rotationInShortSpan = 0;
        private float timeLastRotation;
        /// <summary>
        /// Seconds after a ghost appears during which placing is refused, unless free craft is on.
        /// </summary>
        private float timeCantBuildInterval = 0.3f;

        public bool SetNewGhost(GroupConstructible groupConstructible)
        {

            var ingredients = groupConstructible.GetRecipe().GetIngredientsGroupInRecipe();
            var hasIngredients = this.GetComponent<PlayerMainController>().GetPlayerBackpack().GetInventory().ContainsItems(ingredients);
            bool freeBuild = Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft();
            bool hasIngredientsOrFreebuild = hasIngredients || freeBuild;

            //can create only if didn't had ghost create before
            if (ghost == null && hasIngredientsOrFreebuild)
            {
                ghostGroupConstructible = groupConstructible;
                var builded = Object.Instantiate(ghostGroupConstructible.GetAssociatedGameObject());
                ghost = builded.AddComponent<ConstructibleGhost>();
                ghost.InitGhost(ghostGroupConstructible, GetComponent<PlayerAimController>());
                this.GetComponent<PlayerAudio>().PlayCreateGhost();
                timeCreatedGhost = Time.time;

                // Building the same group twice in a row shows a chain-build hint, unless the
                // accessibility key is already held.
                if (groupConstructible == previousGroupConstructed && !GetComponent<PlayerInputDispatcher>().IsPressingAccessibilityKey())
                {
                    Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_Infos_chain_build");
                }
                previousGroupConstructed = groupConstructible;
                return true;
            }
            return false;
        }

        public void InputOnRotateObject(Vector2 rotate, bool _isPressingAccessibilityKey)
        {
            if (rotate.y == 0) return;
            if (ghost == null) return;

            rotationInShortSpan = Time.time - timeLastRotation < 0.33f ? rotationInShortSpan + 1 : 0;
            if (rotationInShortSpan > 25 && !GetComponent<PlayerInputDispatcher>().IsPressingAccessibilityKey() && !ghostGroupConstructible.GetRotationFixed())
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_Infos_rotate_quickly");
            }

            timeLastRotation = Time.time;
            if (ghostGroupConstructible.GetRotationFixed())
            {
                // Groups with fixed rotation step by exactly 90 degrees per input, in the
                // direction of the input sign.
                int value = rotate.y > 0 ? 1 : -1;
                ghost.gameObject.transform.Rotate(0, 90 * value, 0);
            }
            else if (_isPressingAccessibilityKey == true)
            {
                // With the accessibility key, the input is scaled by 0.5 and the result snapped to
                // the nearest multiple of 90. For example, 120 degrees becomes 90 and 140 becomes
                // 180.
                ghost.gameObject.transform.Rotate(0, rotate.y * 0.5f, 0);
                Vector3 rotation = ghost.gameObject.transform.eulerAngles;
                rotation.y = Mathf.Round(rotation.y / 90) * 90;
                ghost.gameObject.transform.eulerAngles = rotation;
            }
            else
            {
                // Free rotation turns by a fine 0.05 factor of the input.
                ghost.gameObject.transform.Rotate(0, rotate.y * 0.05f, 0);
            }
        }

        public void InputOnAction(bool _isPressingAccessibilityKey)
        {
            if (ghost != null)
            {
                // on ne crée pas resourcesPrefab trop rapidement
                if (Time.time < timeCreatedGhost + timeCantBuildInterval
                    && !Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft()) return;

                // Place may return null; the ghost then stays, and nothing is charged.
                var buildedConstruction = ghost.Place();
                if (buildedConstruction != null)
                {
                    // Cleared before the chain-build call below, because SetNewGhost only creates
                    // a ghost when this field is null.
                    ghost = null;
                    GetComponent<PlayerAudio>().PlayBuildGhost();
                    GetComponent<PlayerAnimations>().AnimateConstruct(true);
                    // StopAnimation clears the construct flag half a second later.
                    Invoke("StopAnimation", 0.5f);

                    var dissolveMaterial = Managers.GetManager<VisualsResourcesHandler>().GetConstructionMaterial();
                    buildedConstruction.AddComponent<GhostFx>().StartDisolveAnimation(-0.015f, 0.7f, dissolveMaterial);

                    var inventory = GetComponent<PlayerBackpack>().GetInventory();
                    // A carried copy of the constructible itself is consumed first; otherwise the
                    // recipe ingredients are removed.
                    if (inventory.ContainsItems(new List<Group>() { ghostGroupConstructible }))
                    {
                        inventory.RemoveItems(new List<Group>() { ghostGroupConstructible }, true);
                    }
                    else inventory.RemoveItems(ghostGroupConstructible.GetRecipe().GetIngredientsGroupInRecipe(), true);

                    // Chain building needs a non-empty recipe. SetNewGhost checks ingredients
                    // again, so the chain stops when they run out, unless free craft is on.
                    if (_isPressingAccessibilityKey && ghostGroupConstructible.GetRecipe().GetIngredientsGroupInRecipe().Count > 0)
                    {
                        SetNewGhost(ghostGroupConstructible);
                    }
                }
            }
        }

        public bool GetIsGhostExisting()
        {
            return ghost != null;
        }

        public void InputOnCancelAction()
        {
            if (ghost != null)
            {
                ghost.GetComponent<ConstructibleGhost>().DestroyGhost();
            }
        }

        private void StopAnimation()
        {
            GetComponent<PlayerAnimations>().AnimateConstruct(false);
        }
    }
}
