/*
 * Launches the object placed at locationGameObject's position into space and applies its effects
 * on global world units. On action it looks up the world object recorded at that position. It then
 * searches overlapping colliders for a scene object at exactly that position that is linked to the
 * same world object. The first match gets a MachineRocket ignited and is moved to the space
 * location; the weather multipliers are updated, the player camera shakes and the object is fed
 * into the per-unit multiplier inventories. With no match, a nothing-to-launch prompt shows for
 * two seconds.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SpaceCraft
{
    public class ActionSendInSpace : Actionnable
    {
        public GameObject locationGameObject;

        public override void OnAction()
        {
            if (locationGameObject == null)
            {
                Destroy(this);
            }
            WorldObject worldObjectToLaunch = WorldObjectsHandler.WorldObjectAtPosition(locationGameObject.transform.position);
            // OverlapBox takes half extents, so the search box spans 200 times the location
            // object's scale along each axis.
            Collider[] colliders = Physics.OverlapBox(locationGameObject.transform.position, locationGameObject.transform.localScale * 100);
            foreach (Collider col in colliders)
            {
                GameObject other = col.gameObject;
                // Exact position equality filters out neighbouring objects caught by the wide box.
                if (other.transform.position != locationGameObject.transform.position)
                {
                    continue;
                }
                if (other.GetComponent<WorldObjectAssociated>() != null && other.GetComponent<WorldObjectAssociated>().GetWorldObject() == worldObjectToLaunch)
                {
                    // Reuses a MachineRocket already on the object, or adds one.
                    MachineRocket machineRocket = other.GetComponent<MachineRocket>() == null ? other.AddComponent<MachineRocket>() : other.GetComponent<MachineRocket>();
                    machineRocket.Ignite(true);
                    worldObjectToLaunch.SetPositionAndRotation(GameConfig.spaceLocation, Quaternion.identity);
                    base.OnAction();
                    // Update global multipliers
                    Managers.GetManager<MeteoHandler>().SendSomethingInSpace(worldObjectToLaunch.GetGroup());
                    Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerCameraShake().SetShaking(true, 0.06f, 0.0035f);
                    HandleRocketMultiplier(worldObjectToLaunch);
                    return;
                }
            }
            hudHandler.DisplayCursorText("UI_nothing_to_launch_in_space", 2f, "");
            return;
        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText("UI_launch_in_space", 0f, "");
            base.OnHover();
        }
        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode("UI_launch_in_space");
            base.OnHoverOut();
        }
        private void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode("UI_launch_in_space");
        }

        /// <summary>
        /// Handles each world unit the launched group amplifies (non-zero multiplier) and that has
        /// a multiplier group id in GameConfig. The object goes into the inventory of the first
        /// constructed world object of that group; if none exists, one is created and instantiated
        /// at the space location. The unit's values are then reset. For example, a group that
        /// amplifies two units lands in two such inventories and resets both units.
        /// </summary>
        private void HandleRocketMultiplier(WorldObject _worldObjectToSend)
        {
            foreach (WorldUnit worldUnit in Managers.GetManager<WorldUnitsHandler>().GetAllWorldUnits())
            {
                DataConfig.WorldUnitType unitType = worldUnit.GetUnitType();
                // Can add every time it can amplify a unit --> multiple time same object sent = multiple multiplication
                if (((GroupItem)_worldObjectToSend.GetGroup()).GetGroupUnitMultiplier(unitType) != 0)
                {
                    List<WorldObject> worldObjects = WorldObjectsHandler.GetConstructedWorldObjects();
                    WorldObject resource = null;
                    if (GameConfig.spaceGlobalMultipliersGroupIds.ContainsKey(unitType))
                    {
                        Group groupToFound = GroupsHandler.GetGroupViaId(GameConfig.spaceGlobalMultipliersGroupIds[unitType]);
                        if (groupToFound != null)
                        {
                            // Find or create generator in resources dissolver inventory
                            foreach (WorldObject worldObject in worldObjects)
                            {
                                if (worldObject.GetGroup() == groupToFound)
                                {
                                    resource = worldObject;
                                    break;
                                }
                            }
                            if (resource == null)
                            {
                                resource = WorldObjectsHandler.CreateNewWorldObject(groupToFound);
                                resource.SetPositionAndRotation(GameConfig.spaceLocation, Quaternion.identity);
                                WorldObjectsHandler.InstantiateWorldObject(resource, false);
                            }
                            InventoriesHandler.GetInventoryById(resource.GetLinkedInventoryId()).AddItem(_worldObjectToSend);
                            Managers.GetManager<WorldUnitsHandler>().GetUnit(unitType).ForceResetValues();
                        }
                    }
                }
            }
        }
    }
}
