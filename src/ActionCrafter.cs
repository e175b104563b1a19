/*
 * Turns an object into a crafting station. Acting on it opens the craft window bound to this
 * crafter, unless the multitool is in deconstruct mode or a spawn point that must stay empty is
 * occupied. The craft window can then read the station's identifier, craft time and spawn position
 * through the getters. It can also call CraftAnimation, which shows a dissolving ghost of the
 * crafted item at the spawn point for the craft duration. Start must run before OnAction, because
 * it caches the shared multitool and the hover prompt id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class ActionCrafter : Actionnable
    {
        public GameObject craftSpawn;
        public AudioSource audioOnCraft;
        public List<ParticleSystem> particlesOnCraft;
        public DataConfig.CraftableIn craftableIdentifier;
        public bool cantCraftIfSpawnContainsObject;
        public bool cantCraft;
        public string titleLocalizationId;
        public string hoverLocalizationId;
        public float craftTime = 1.5f;
        public bool rotate = true;

        /// <summary>
        /// Shared by every crafter; the first Start fetches it once from the active player and
        /// later crafters reuse it.
        /// </summary>
        private static PlayerMultitool playerMultitool;
        private string hoverFinalId;

        public override void Start()
        {
            if (playerMultitool == null)
            {
                playerMultitool = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetMultitool();
            }
            // Falls back to "UI_Craft" when no hover id is set in the inspector, so OnHover,
            // OnHoverOut and OnDestroy all use the same code.
            hoverFinalId = string.IsNullOrEmpty(hoverLocalizationId) ? "UI_Craft" : hoverLocalizationId;
        }

        public override void OnAction()
        {
            // In deconstruct mode acting is ignored entirely, so no window opens and no prompt is
            // shown.
            if (playerMultitool.GetState() == DataConfig.MultiToolState.Deconstruct)
            {
                return;
            }

            WorldObject objectAtSpawn = WorldObjectsHandler.WorldObjectAtPosition(craftSpawn.transform.position);
            // The position lookup always runs, but it only blocks crafting when the flag is set.
            if (cantCraftIfSpawnContainsObject && objectAtSpawn != null)
            {
                hudHandler.DisplayCursorText("UI_craft_contains_object", 0f, "");
                return;
            }

            UiWindowCraft craftWindow = (UiWindowCraft)Managers.GetManager<WindowsHandler>().OpenAndReturnUi(DataConfig.UiType.Craft);
            // Passing !cantCraft tells the window whether crafting is allowed here; the window
            // still opens when it is not.
            craftWindow.SetCrafter(this, !cantCraft);
            craftWindow.ChangeTitle(Localization.GetLocalizedString(titleLocalizationId));
        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText(hoverFinalId, 0f, "");
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode(hoverFinalId);
            base.OnHoverOut();
        }

        private void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode(hoverFinalId);
        }

        public DataConfig.CraftableIn GetCrafterIdentifier()
        {
            return craftableIdentifier;
        }

        public float GetCraftTime()
        {
            return craftTime;
        }

        public Vector3 GetSpawnPosition()
        {
            return craftSpawn.transform.position;
        }

        /// <summary>
        /// Spawns a non-interactive copy of the item's prefab at the spawn point, plays the craft
        /// effects and destroys the copy after craftTime seconds.
        /// </summary>
        public void CraftAnimation(GroupItem _groupItem)
        {
            GameObject ghost = Instantiate(_groupItem.GetAssociatedGameObject());

            // These overrides write to the field itself, so the new time persists for later crafts
            // and for GetCraftTime.
            if (Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft() && Application.isEditor)
            {
                craftTime = 1f;
            }
            if (GameConfig.IsTrailerBuild)
            {
                craftTime = 7f;
            }

            // Removing colliders and particles and making bodies kinematic keeps the ghost from
            // colliding, emitting or falling while it is shown.
            GameObjects.RemoveCollidersOnChildren(ghost, false);
            GameObjects.RemoveParticlesOnChildren(ghost);
            GameObjects.SetKinematicOnChildren(ghost, true);

            Material constructionMaterial = Managers.GetManager<VisualsResourcesHandler>().GetConstructionMaterial();
            // The first argument is divided by craftTime, so a longer craft gives a smaller value:
            // -0.01 / 1.5 ≈ -0.0067 by default, and -0.01 / 7 ≈ -0.0014 in a trailer build.
            ghost.AddComponent<GhostFx>().StartDisolveAnimation(-0.01f / craftTime, 0.55f, constructionMaterial);

            foreach (ParticleSystem particles in particlesOnCraft)
            {
                particles.Play();
            }

            Vector3 spawnSize = craftSpawn.GetComponent<Renderer>().bounds.size;
            // Lowers the ghost by half the spawn renderer's height: a spawn point at y = 10 with
            // bounds 2 tall puts the ghost at y = 9. SetParent then keeps that world position.
            ghost.transform.position = craftSpawn.transform.position - new Vector3(0f, spawnSize.y / 2f, 0f);
            ghost.transform.SetParent(craftSpawn.transform);

            if (rotate)
            {
                Turn_Move turnMove = ghost.AddComponent<Turn_Move>();
                turnMove.TurnY = 180f;
                turnMove.World = true;
            }

            if (audioOnCraft != null)
            {
                audioOnCraft.Play();
            }

            // The delay is the same craftTime that scaled the dissolve, so the ghost disappears
            // when the craft duration ends.
            Destroy(ghost, craftTime);
        }
    }
}
