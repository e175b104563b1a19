using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// A sector east of each landing site: the Sector object in the planet scene, named after its own scene, with the
    /// box that loads that scene when the player enters it and the larger one that unloads it when the player leaves;
    /// the sector's scene holds the wreck's sign with its coordinates and its door, which opens as the player comes near
    /// and shows a tooltip icon when aimed at, a place that unlocks an achievement, the environment volume of its inside
    /// and a no-fly zone over it; its cargo crate, which once full launches the story event that moves the debris beside
    /// the door and lights its lamp, and the hatch on its west wall that lets the player in.
    /// </summary>
    public static class SectorScenes
    {
        private static readonly Vector3 offset = new Vector3(20f, 0f, 0f);

        public static IEnumerable<Vector3> Sites()
        {
            return GameConfig.positionsForEscapePod.Concat(GameConfig.positionsForEscapePodRift).Concat(GameConfig.positionsForEscapePodSandFalls)
                .Concat(GameConfig.positionsForEscapePodCrater).Concat(GameConfig.positionsForEscapePodWaterfall)
                .Concat(GameConfig.positionsForEscapePodRandomOthers).Select(s => s.position).Distinct();
        }

        public static string SceneName(Vector3 _site)
        {
            return "Sector-Wreck-" + Mathf.RoundToInt(_site.x) + "-" + Mathf.RoundToInt(_site.z);
        }

        public static void Register()
        {
            // Each sector's crate has its own unique id, apart from the planet scene's.
            int crateId = 1100001;
            foreach (Vector3 site in Sites())
            {
                Vector3 at = site;
                int id = crateId++;
                SceneManager.RegisterScene(SceneName(at), Scene(() => Build(at, id)));
            }
        }

        /// <summary>The sector's object in the planet scene, with its enter and exit boxes.</summary>
        public static void Place(Vector3 _site)
        {
            GameObject sectorObject = Go(SceneName(_site));
            sectorObject.transform.position = _site + offset;
            Sector sector = Add<Sector>(sectorObject);
            SectorEnter enter = Add<SectorEnter>(Go("SectorEnter", sectorObject));
            enter.sector = sector;
            enter.collider = Trigger(enter.gameObject, new Vector3(6f, 4f, 6f));
            SectorExit exit = Add<SectorExit>(Go("SectorExit", sectorObject));
            exit.sector = sector;
            exit.collider = Trigger(exit.gameObject, new Vector3(16f, 6f, 16f));
        }

        /// <summary>An invisible trigger box standing at _position, on the layer that the aim and other rays pass through.</summary>
        public static GameObject Zone(string _name, Vector3 _position, Vector3 _size)
        {
            GameObject zone = Go(_name);
            zone.transform.position = _position;
            zone.layer = LayerMask.NameToLayer(GameConfig.layerIgnoreRaycast);
            Trigger(zone, _size);
            return zone;
        }

        public static BoxCollider Trigger(GameObject _go, Vector3 _size)
        {
            BoxCollider box = _go.GetComponent<BoxCollider>() ?? _go.AddComponent<BoxCollider>();
            box.size = _size;
            box.center = new Vector3(0f, _size.y / 2f, 0f);
            box.isTrigger = true;
            return box;
        }

        private static void Build(Vector3 _site, int _crateId)
        {
            GameObject sign = Canvas("WreckSign");
            sign.transform.position = _site + offset + new Vector3(0f, 2f, 0f);
            Add<TextMeshProUGUI>(Go("WreckSignText", sign)).text = "Wreck of the survey ship";
            AutoWriteCoordinates coordinates = Go("WreckCoordinates", sign).AddComponent<AutoWriteCoordinates>();
            coordinates.reference = sign;
            coordinates.textContainer = coordinates.gameObject.AddComponent<TextMeshProUGUI>();
            GameObject door = Go("WreckDoor");
            door.transform.position = _site + offset + new Vector3(3f, 0f, 0f);
            Add<Door>(door);
            BoxCollider doorCollider = door.AddComponent<BoxCollider>();
            doorCollider.center = new Vector3(0f, 1.25f, 0f);
            doorCollider.size = new Vector3(0.2f, 2.5f, 1.5f);
            ActionTooltip tooltip = Add<ActionTooltip>(door);
            tooltip.icon = Resources.Load<Sprite>("Art/IconDoor");
            GameObject doorZone = Zone("WreckDoorZone", _site + offset, new Vector3(5f, 4f, 5f));
            Add<DoorsHandler>(doorZone).door1 = door.GetComponent<Door>();
            Add<AchievementLocation>(doorZone).achievementToUnlock = AchievementsData.Ids.LOCATION_DOOR;
            // The wreck's inside: a unit box scaled to its size, whose fog blends in toward the middle, and its lamp.
            GameObject inside = Go("WreckInside");
            inside.transform.position = _site + offset;
            inside.transform.localScale = new Vector3(10f, 4f, 10f);
            inside.layer = LayerMask.NameToLayer(GameConfig.layerIgnoreRaycast);
            inside.AddComponent<BoxCollider>().isTrigger = true;
            EnvironmentVolume volume = Add<EnvironmentVolume>(inside);
            volume.blendDistance = 0.5f;
            volume.environmentVolumeVariables = Resources.Load<EnvironmentVolumeVariables>("Environment/Wreck");
            // Over the wreck, no one flies.
            Add<HomemadeTag>(Zone("NoFlyZone", _site + offset, new Vector3(12f, 30f, 12f))).homemadeTag = DataConfig.HomemadeTag.NoFlyZone;
            // Beside the door, debris that slides away once the wreck's power comes back.
            GameEventTranslateAndShake debris = Add<GameEventTranslateAndShake>(Go("WreckDebris"));
            debris.startPosition = door.transform.position + new Vector3(0.5f, 0f, 1.2f);
            debris.endPosition = door.transform.position + new Vector3(0.5f, 0f, 3f);
            debris.transform.position = debris.startPosition;
            debris.shakeForce = 0.05f;
            debris.eventSpeed = 0.2f;
            debris.linkedStoryEvent = Resources.Load<StoryEventData>("StoryEvents/WreckPower");
            // A lamp that shows once the power is back.
            GameObject lights = Go("WreckLights");
            lights.transform.position = _site + offset;
            GameObject lamp = Go("WreckLamp", lights);
            lamp.transform.localPosition = new Vector3(0f, 3f, 0f);
            lamp.AddComponent<Light>();
            GameEventShowDependingOnStoryEvent showLamp = Add<GameEventShowDependingOnStoryEvent>(lights);
            showLamp.toShowWhenStoryEventIsSet.Add(lamp);
            showLamp.eventSpeed = 0f;
            showLamp.linkedStoryEvent = debris.linkedStoryEvent;
            // The cargo crate, whose filling brings the power back.
            GameObject crate = Object.Instantiate(Catalogue.GetPrefab("Container1"));
            crate.name = "WreckCrate";
            crate.transform.position = _site + offset + new Vector3(-2f, 0f, 2f);
            Set(crate.GetComponent<WorldUniqueId>() ?? crate.AddComponent<WorldUniqueId>(), "worldUniqueId", _crateId);
            WorldObjectFromScene fromScene = crate.GetComponent<WorldObjectFromScene>() ?? crate.AddComponent<WorldObjectFromScene>();
            Set(fromScene, "groupData", GameData.Group("Container1"));
            fromScene.randomAppearance = true;
            fromScene.chanceToAppear = 100f;
            InventoryFromScene crateInventory = Add<InventoryFromScene>(crate);
            Set(crateInventory, "size", 3);
            Set(crateInventory, "everyTimeGroups", GameData.Groups("Silicon", "Iron"));
            Add<InventoryStartGameEvent>(crate).gameEvents.Add(debris);
            // On the west wall, a hatch that lets the player in.
            GameObject hatch = Go("WreckHatch");
            hatch.transform.position = _site + offset + new Vector3(-5f, 0f, 1f);
            BoxCollider hatchCollider = hatch.AddComponent<BoxCollider>();
            hatchCollider.center = new Vector3(0f, 1f, 0f);
            hatchCollider.size = new Vector3(0.2f, 2f, 1.2f);
            GameObject hatchDestination = Go("HatchDestination", hatch);
            hatchDestination.transform.localPosition = new Vector3(2f, 0f, 0f);
            ActionMovePlayer movePlayer = hatch.AddComponent<ActionMovePlayer>();
            movePlayer.destination = hatchDestination;
            movePlayer.uiLocalizationCode = "UI_Open";
            Wire(movePlayer);
        }
    }
}
