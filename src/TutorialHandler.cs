/*
 * Builds a checklist of early goals as UI entries under a grid, then polls the world every half
 * second and removes each entry once its goal is met. StartTutorial creates one entry per goal and
 * stores it in a dictionary under a key made of "Create" or "Equip" plus the group id. The polling
 * coroutine looks entries up by those same keys and passes them to Validate, which plays a check
 * sound and destroys them. The handler destroys itself once the blue-sky stage value is passed or
 * no entries remain, and rebuilds the whole list whenever the first-step text changes.
 */
using Michsky.UI.ModernUIPack;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace SpaceCraft
{
    // allow to signal goals
    public class TutorialHandler : MonoBehaviour
    {
        // datas
        // grpups to demonstrate as requirement first steps
        public GroupData backPackGroup;
        /// <summary>
        /// The tier 2 to 4 fields get no entries of their own; the polling loop maps each of them
        /// onto the base group's "Create" or "Equip" key.
        /// </summary>
        public GroupData backPackGroupt2;
        public GroupData backPackGroupt3;
        public GroupData backPackGroupt4;
        public GroupData podGroup;
        public GroupData doorGroup;
        public GroupData oxygenTankGroup;
        public GroupData oxygenTankGroupt2;
        public GroupData oxygenTankGroupt3;
        public GroupData oxygenTankGroupt4;
        public GroupData buildChipGroup;
        public GroupData windTurbineGroup;
        public GroupData solarPanelGroup;
        public GroupData drillGroup;
        public GroupData drillGroupT2;
        public GroupData heaterGroup;
        public GroupData heaterGroupT2;
        public GroupData screenTerraformation;
        public GroupData screenUnlockables;
        public GroupData screenTerraStage;
        public GroupData vegetubeGroup;
        public GroupData vegetubeGroupT2;

        public GameObject informationDisplayerGameObject;
        public GameObject grid;
        public Sprite spriteForText;
        public TerraformStage blueSkyTerraStage;
        public TextMeshProUGUI textFirstStep;
        /// <summary>
        /// The door goal is checked only by finding this panel id on pod objects, never through
        /// HasObjectInWorldObjects.
        /// </summary>
        int panelDoorId = 4;

        // ------------
        // -- datas for events
        Dictionary<string, GameObject> informationsGameObjects = new Dictionary<string, GameObject>();
        /// <summary>
        /// Refreshed at the start of each poll; CheckIfGroupEquiped reads the inventory list, so it
        /// has to be filled before any equip check.
        /// </summary>
        List<WorldObject> allWorldObjects;
        List<WorldObject> playerInventoryWorldObjects;
        float checkInterval = 0.5f;
        /// <summary>
        /// Seconds after StartTutorial during which validations stay silent, so goals already met
        /// when the tutorial starts are cleared without a burst of sounds.
        /// </summary>
        float dontPlaySoundUntilTimeHasPassed = 5f;
        float startTutoTime;
        /// <summary>
        /// The first-step text seen on the previous poll; a difference triggers a full rebuild.
        /// </summary>
        string lastKnowFirstStepsText;

        public void StartTutorial()
        {
            // Restarting resets the silent window, so a rebuild caused by a text change also mutes
            // sounds for the next 5 seconds.
            startTutoTime = Time.time;
            // Clearing the grid first keeps a rebuild from duplicating entries; the dictionary is
            // then overwritten key by key.
            GameObjects.DestroyAllChildren(grid, false);

            // Trailer builds hide the handler, blank the first-step text and return before any
            // entry is made or the coroutine starts.
            if (GameConfig.IsTrailerBuild)
            {
                this.gameObject.SetActive(false);
                textFirstStep.text = "";
                return;
            }

            // The grid stays hidden until the first poll has destroyed the entries for goals
            // already met; Unity carries out Destroy before rendering, so those entries never
            // appear.
            grid.SetActive(false);

            string craftText = Localization.GetLocalizedString("Tutorial_craft");
            string equipText = Localization.GetLocalizedString("Tutorial_equip");
            string constructText = Localization.GetLocalizedString("Tutorial_construct");

            // group of tutos
            AddTutorialGroup("Create" + backPackGroup.id, backPackGroup, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(backPackGroup.id)));
            // The Create and Equip entries share a group but differ in key prefix, so each one is
            // validated separately.
            AddTutorialGroup("Equip" + backPackGroup.id, backPackGroup, equipText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(backPackGroup.id)));

            AddTutorialGroup("Create" + oxygenTankGroup.id, oxygenTankGroup, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(oxygenTankGroup.id)));
            AddTutorialGroup("Equip" + oxygenTankGroup.id, oxygenTankGroup, equipText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(oxygenTankGroup.id)));

            AddTutorialGroup("Create" + buildChipGroup.id, buildChipGroup, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(buildChipGroup.id)));
            AddTutorialGroup("Equip" + buildChipGroup.id, buildChipGroup, equipText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(buildChipGroup.id)));

            AddTutorialGroup("Create" + podGroup.id, podGroup, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(podGroup.id)));
            // Keyed by the door group id, but validated only by the panel search in
            // CheckConditions.
            AddTutorialGroup("Create" + doorGroup.id, doorGroup, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(doorGroup.id)));

            AddTutorialGroup("Create" + drillGroup.id, drillGroup, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(drillGroup.id)));
            AddTutorialGroup("Create" + windTurbineGroup.id, windTurbineGroup, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(windTurbineGroup.id)));
            AddTutorialGroup("Create" + screenTerraformation.id, screenTerraformation, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(screenTerraformation.id)));
            AddTutorialGroup("Create" + screenUnlockables.id, screenUnlockables, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(screenUnlockables.id)));
            AddTutorialGroup("Create" + heaterGroup.id, heaterGroup, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(heaterGroup.id)));
            AddTutorialGroup("Create" + vegetubeGroup.id, vegetubeGroup, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(vegetubeGroup.id)));
            AddTutorialGroup("Create" + screenTerraStage.id, screenTerraStage, craftText + ": " + Readable.GetGroupName(GroupsHandler.GetGroupViaId(screenTerraStage.id)));

            // group of text
            string blueSkyTargetText = Managers.GetManager<WorldUnitsHandler>().GetUnit(blueSkyTerraStage.GetWorldUnitType()).GetDisplayStringForValue(blueSkyTerraStage.GetStageStartValue(), true, 0);
            // The target is the stage start value formatted by its own world unit; the entry is
            // text only, under the key ReachBlueSky.
            AddTutorialText("ReachBlueSky", Localization.GetLocalizedString("Tutorial_reachBlueSky") + ": " + blueSkyTargetText);

            // get the current text for tutorial
             lastKnowFirstStepsText = textFirstStep.text;
             
            // actionner
            StopAllCoroutines();
            // Stopping first leaves only one polling loop running, even when StartTutorial is
            // re-entered from inside CheckConditions.
            StartCoroutine(CheckConditions(checkInterval));
        }

        /// <summary>
        /// Waits before each check, so with checkInterval 0.5 the first poll runs half a second
        /// after StartTutorial. Every dictionary lookup uses a key created there, so this loop must
        /// not run before StartTutorial has filled the dictionary, or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        IEnumerator CheckConditions(float timeRepeat)
        {
            while (true)
            {
                yield return new WaitForSeconds(timeRepeat);

                allWorldObjects = WorldObjectsHandler.GetAllWorldObjects();
                // Only the active player's equipment inventory is read, so being equipped here
                // means being in that inventory.
                playerInventoryWorldObjects = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerEquipment().GetInventory().GetInsideWorldObjects();

                // search if there is a group/world object that is alredy here (placed or on the ground or on the player, in the inventory)
                if (WorldObjectsHandler.HasObjectInWorldObjects(backPackGroup)) { Validate(informationsGameObjects["Create" + backPackGroup.id]); }
                // Higher tiers check off the tier 1 entry, so crafting any backpack tier clears
                // the "Create" key of the base backpack.
                if (WorldObjectsHandler.HasObjectInWorldObjects(backPackGroupt2)) { Validate(informationsGameObjects["Create" + backPackGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(backPackGroupt3)) { Validate(informationsGameObjects["Create" + backPackGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(backPackGroupt4)) { Validate(informationsGameObjects["Create" + backPackGroup.id]); }

                if (WorldObjectsHandler.HasObjectInWorldObjects(oxygenTankGroup)) { Validate(informationsGameObjects["Create" + oxygenTankGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(oxygenTankGroupt2)) { Validate(informationsGameObjects["Create" + oxygenTankGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(oxygenTankGroupt3)) { Validate(informationsGameObjects["Create" + oxygenTankGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(oxygenTankGroupt4)) { Validate(informationsGameObjects["Create" + oxygenTankGroup.id]); }

                if (WorldObjectsHandler.HasObjectInWorldObjects(buildChipGroup)) { Validate(informationsGameObjects["Create" + buildChipGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(podGroup)) { Validate(informationsGameObjects["Create" + podGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(drillGroup)) { Validate(informationsGameObjects["Create" + drillGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(drillGroupT2)) { Validate(informationsGameObjects["Create" + drillGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(windTurbineGroup)) { Validate(informationsGameObjects["Create" + windTurbineGroup.id]); }
                // A solar panel also clears the wind turbine entry, so either object completes
                // that goal.
                if (WorldObjectsHandler.HasObjectInWorldObjects(solarPanelGroup)) { Validate(informationsGameObjects["Create" + windTurbineGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(heaterGroup, true)) { Validate(informationsGameObjects["Create" + heaterGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(heaterGroupT2, true)) { Validate(informationsGameObjects["Create" + heaterGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(screenUnlockables)) { Validate(informationsGameObjects["Create" + screenUnlockables.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(screenTerraformation)) { Validate(informationsGameObjects["Create" + screenTerraformation.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(vegetubeGroup)) { Validate(informationsGameObjects["Create" + vegetubeGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(vegetubeGroupT2)) { Validate(informationsGameObjects["Create" + vegetubeGroup.id]); }
                if (WorldObjectsHandler.HasObjectInWorldObjects(screenTerraStage)) { Validate(informationsGameObjects["Create" + screenTerraStage.id]); }

                // searching for a door (not only pod made)
                foreach (WorldObject worldObject in allWorldObjects)
                {
                    // Objects with no panel ids are skipped before their panels are iterated.
                    if (worldObject.GetGroup().GetId() == GroupsHandler.GetGroupViaId(podGroup.id).GetId() && worldObject.GetPanelsId() != null)
                    {
                        foreach (int panelId in worldObject.GetPanelsId())
                        {
                            // The break leaves only the panel loop; later pods are still scanned
                            // and may validate the same entry again.
                            if (panelId == panelDoorId) { Validate(informationsGameObjects["Create" + doorGroup.id]); break; }
                        }
                    }
                }

                // search if current player is currently wearing them
                if (CheckIfGroupEquiped(backPackGroup)) { Validate(informationsGameObjects["Equip" + backPackGroup.id]); }
                if (CheckIfGroupEquiped(backPackGroupt2)) { Validate(informationsGameObjects["Equip" + backPackGroup.id]); }
                if (CheckIfGroupEquiped(backPackGroupt3)) { Validate(informationsGameObjects["Equip" + backPackGroup.id]); }
                if (CheckIfGroupEquiped(backPackGroupt4)) { Validate(informationsGameObjects["Equip" + backPackGroup.id]); }

                if (CheckIfGroupEquiped(oxygenTankGroup)) { Validate(informationsGameObjects["Equip" + oxygenTankGroup.id]); }
                if (CheckIfGroupEquiped(oxygenTankGroupt2)) { Validate(informationsGameObjects["Equip" + oxygenTankGroup.id]); }
                if (CheckIfGroupEquiped(oxygenTankGroupt3)) { Validate(informationsGameObjects["Equip" + oxygenTankGroup.id]); }
                if (CheckIfGroupEquiped(oxygenTankGroupt4)) { Validate(informationsGameObjects["Equip" + oxygenTankGroup.id]); }
                
                if (CheckIfGroupEquiped(buildChipGroup)) { Validate(informationsGameObjects["Equip" + buildChipGroup.id]); }

                // reach blue sky ?
                if (Managers.GetManager<WorldUnitsHandler>().GetUnit(blueSkyTerraStage.GetWorldUnitType()).GetValue() > blueSkyTerraStage.GetStageStartValue())
                {
                    // Unity defers Destroy until after the current frame's update, so the rest of
                    // this iteration still runs after the handler is marked for destruction.
                    Validate(informationsGameObjects["ReachBlueSky"]);
                    Destroy(this.gameObject);
                }

                // limit the amount of display
                int maxTutoToDisplay = 5;

                // temporay hide
                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    // Only the first five children stay active; with eight entries left, indices 5
                    // to 7 stay hidden until earlier ones are destroyed.
                    grid.transform.GetChild(i).gameObject.SetActive(i < maxTutoToDisplay);
                }
                
                // refresh display dynmically
                if (lastKnowFirstStepsText != textFirstStep.text)
                {
                    // A changed text rebuilds every entry from scratch; goals already met are
                    // removed again on the next poll.
                    StartTutorial();
                }
                lastKnowFirstStepsText = textFirstStep.text;

                // actually show updated changes
                grid.SetActive(true);

                // destroy if no tuto left
                if (grid.transform.childCount == 0)
                {
                    // childCount still includes children destroyed during this frame, so the
                    // self-destroy comes on the poll after the last entry goes.
                    Destroy(this.gameObject);
                }
            }
        }

        private void Validate(GameObject _gameObject)
        {
            // play sound and destroy tutorial apppended gameobject
            // but dont play the sound right after player instanciation
            bool canPlaySound = Time.time > startTutoTime + dontPlaySoundUntilTimeHasPassed;
            // Once an entry is destroyed, Unity's overloaded null check makes the stored reference
            // equal null, so later validations of that key play no sound. For example, with a
            // start at 10s a goal met at 13s is removed silently, and one met at 16s plays the
            // sound.
            if (_gameObject != null & canPlaySound)
            {
                Managers.GetManager<GlobalAudioHandler>().PlayCheckTutorial();
            }
            Destroy(_gameObject);
        }

        /// <summary>
        /// Matches by group id against the inventory list refreshed in CheckConditions; an empty
        /// inventory yields false.
        /// </summary>
        private bool CheckIfGroupEquiped(GroupData _groupData)
        {
            // check if group data is in the inventory && considered as equiped
            foreach (WorldObject worldObject in playerInventoryWorldObjects)
            {
                if (worldObject.GetGroup().GetId() == _groupData.id) { return true;}
            }
            return false;
        }
        public void AddTutorialGroup(string id, GroupData _group, string _text)
        {
            // Each entry is parented to the grid, and its position among the grid's children
            // decides whether the five-entry cap hides it.
            GameObject informationGameObject = Instantiate(informationDisplayerGameObject, grid.transform);
            informationGameObject.GetComponent<InformationDisplayer>().SetDisplay(_text, _group.icon, DataConfig.UiInformationsType.Tutorial);
            // Indexer assignment replaces an earlier entry under the same id instead of throwing,
            // which lets rebuilds reuse the same keys.
            informationsGameObjects[id] = informationGameObject;
        }

        public void AddTutorialText(string id, string _text)
        {
            GameObject informationGameObject = Instantiate(informationDisplayerGameObject, grid.transform);
            // The text-only entry is passed no icon.
            informationGameObject.GetComponent<InformationDisplayer>().SetDisplay(_text,null, DataConfig.UiInformationsType.Tutorial);
            informationsGameObjects[id] = informationGameObject;
        }
    }
}
