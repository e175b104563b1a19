/*
 * Builds the game scene in one fixed sequence: the session controller and event system, a HUD
 * canvas, the player with its components and cameras, the managers, then the windows and the data,
 * terrain, sky and world setups that GameData, Terraform, SkyEvents and World add. Later steps
 * look up what earlier ones made, by tag, type or child name, so reordering the calls in Build can
 * leave those lookups empty. The player object that Player returns goes to GameData.Player and, as
 * the last step, to the HUD handler as the subject whose position it decorates.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The game scene (GameConfig.mainSceneName): the managers, tagged "Manager"; the player with its Player*
    /// components, camera and PlayerInput; the HUD and the windows.
    /// </summary>
    public static class GameScene
    {
        public static void Build()
        {
            // The session starts first, as the project's script execution order has it: the others' Start read
            // the save it loads.
            Make<SessionController>("SessionController");
            Make<EventSystem>("EventSystem");
            GameObject hud = Canvas("Hud");
            PrefabForField("informationDisplayerGameObject", GameData.InformationDisplayerPrefab);
            WindowPrefabs.Register();
            // The player comes before the managers and windows. Hud.Build finds its camera with
            // FindWithTag("MainCamera") and then finds that camera's MultiToolScreen,
            // MultiToolMine and WorldCamera children by name.
            GameObject player = Player(hud);
            Managers(hud);
            Windows.Build(hud);
            GameData.Managers();
            GameData.Player(player);
            Terraform.Build();
            SkyEvents.Managers();
            World.Build();
            // FindObjectOfType returns null if no step above added a BaseHudHandler, and this
            // assignment would then fail. Hud.Build is where one is added, on its HudHandlers
            // object.
            Object.FindObjectOfType<BaseHudHandler>().subjectPositionDecoration = player;
        }

        private static T Manager<T>(string _name) where T : Component
        {
            // Managers of both scenes are made and tagged the same way; no parent is passed here.
            return IntroScene.Manager<T>(_name);
        }

        private static void Managers(GameObject _hud)
        {
            Manager<PlayersManager>("PlayersManager");
            Manager<WorldUnitsHandler>("WorldUnitsHandler");
            Manager<GameSettingsHandler>("GameSettingsHandler");
            Manager<VisualsResourcesHandler>("VisualsResourcesHandler");
            Manager<LogisticManager>("LogisticManager");
            Manager<GlobalAudioHandler>("GlobalAudioHandler");
            Manager<WindowsGamepadHandler>("WindowsGamepadHandler");
            Manager<UnlockingHandler>("UnlockingHandler");
            Manager<VisualsToggler>("VisualsToggler");
            Manager<RequireEnergyHandler>("RequireEnergyHandler");
            Manager<MeteoHandler>("MeteoHandler");
            Manager<MessagesHandler>("MessagesHandler");
            Manager<EnvironmentUpdater>("EnvironmentUpdater");
            Manager<TerrainVisualsHandler>("TerrainVisualsHandler");
            Manager<TerrainPerformanceHandler>("TerrainPerformanceHandler");
            Manager<StoryEventsHandler>("StoryEventsHandler").manualEvents = new List<StoryEventData> { Resources.Load<StoryEventData>("StoryEvents/WreckPower") };
            Manager<MapDisplayerHandler>("MapDisplayerHandler");
            Manager<DisablerManager>("DisablerManager");
            Manager<WorldRandomizer>("WorldRandomizer");
            Manager<WaterHandler>("WaterHandler");
            Manager<AudioResourcesHandler>("AudioResourcesHandler");
            Manager<AchievementsHandler>("AchievementsHandler");
            Manager<WorldUnitPositioningHandler>("WorldUnitPositioningHandler");
            Manager<TerraformStagesHandler>("TerraformStagesHandler");
            Manager<PanelsResources>("PanelsResources");
            Manager<EnvironmentDayNightCycle>("EnvironmentDayNightCycle");
            Manager<AsteroidsHandler>("AsteroidsHandler");
            Manager<AsteroidsImpactHandler>("AsteroidsImpactHandler");
            Manager<TutorialHandler>("TutorialHandler");
            Manager<InventoryLootHandler>("InventoryLootHandler");
            // The loader's loadingScreen is read right after the component is added, and a text
            // reading "Loading planet..." is placed under it.
            PlanetLoader planetLoader = Manager<PlanetLoader>("PlanetLoader");
            Add<TextMeshProUGUI>(Go("LoadingText", planetLoader.loadingScreen)).text = "Loading planet...";
        }

        /// <summary>A HUD gauge: its slider and value, and the decrease text in a box the gauge hides at start.</summary>
        private static T Gauge<T>(string _name, GameObject _parent) where T : PlayerGauge
        {
            GameObject gauge = Go(_name, _parent);
            T component = gauge.AddComponent<T>();
            // The decrease text sits two levels down, at gauge, then Decrease, then DecreaseText.
            // It is assigned before Wire(component) runs.
            component.decreaseText = Add<TextMeshProUGUI>(Go("DecreaseText", Go("Decrease", gauge)));
            Wire(component);
            return component;
        }

        private static GameObject Player(GameObject _hud)
        {
            GameObject player = Go("Player");
            player.tag = "Player";
            CharacterController controller = player.AddComponent<CharacterController>();
            // The capsule reaches 0.3 m over the eyes, so that a shaking camera stays inside it and the aim's ray, which
            // leaves the box of its bounds, does not stop on the player's own head.
            controller.height = 2f;
            controller.radius = 0.4f;
            controller.center = new Vector3(0f, 1f, 0f);
            controller.stepOffset = 0.5f;
            Add<PlayerMainController>(player);
            PlayerMovable movable = Add<PlayerMovable>(player);
            GameObject cameraObject = Go("PlayerCamera", player);
            // Because of this tag, Camera.main returns this camera, which GameHost.FindTarget
            // measures distances from, and Hud.Build reaches it through FindWithTag.
            cameraObject.tag = "MainCamera";
            // The eye height is read from the PlayerMovable added just above, so that Add must
            // come before this line.
            cameraObject.transform.localPosition = new Vector3(0f, movable.PlayerHeight, 0f);
            cameraObject.AddComponent<Camera>();
            // WorldCamera, MultiToolScreen and MultiToolMine must keep these names and stay direct
            // children of this camera, because Hud.Build finds them with Transform.Find on it.
            GameObject worldCamera = Go("WorldCamera", cameraObject);
            worldCamera.AddComponent<Camera>();
            PlayerLookable lookable = player.AddComponent<PlayerLookable>();
            // GameHost.Aim reads this transform's position and writes its local pitch directly, so
            // m_Camera has to be the player's own camera object.
            lookable.m_Camera = cameraObject.transform;
            lookable.m_WorldCamera = worldCamera.transform;
            lookable.sensitivity = new Vector2(1f, 1f);
            lookable.gamePadLookSensitivity = 1f;
            lookable.PitchSpeed = 100f;
            lookable.TurnSpeed = 100f;
            lookable.MaxPitch = 85f;
            Wire(lookable);
            PlayerInputDispatcher dispatcher = player.AddComponent<PlayerInputDispatcher>();
            // Each reference is made from an action name. GameHost.SendAction sets values under
            // the same kind of name, the first word of a typed line such as "Jump".
            dispatcher.runAction = InputActionReference.Create("Run");
            dispatcher.jumpAction = InputActionReference.Create("Jump");
            dispatcher.devSecretKey = InputActionReference.Create("DevSecretKey");
            dispatcher.accessibilityKey = InputActionReference.Create("AccessibilityKey");
            dispatcher.lookController = InputActionReference.Create("LookController");
            // GameHost.SendAction looks for a PlayerInput with FindObjectOfType. Without one in
            // the scene, a typed action only prints that there is no player input.
            player.AddComponent<PlayerInput>();
            Add<PlayerCanAct>(player);
            Add<PlayerAimController>(player);
            Add<PlayerActionController>(player);
            Add<PlayerMultitool>(player);
            Add<MultiToolScreen>(Go("MultiToolScreen", cameraObject));
            Add<MultiToolMine>(Go("MultiToolMine", cameraObject));
            Add<MultiToolLight>(Go("MultiToolLight", cameraObject));
            Add<PlayerBuilder>(player);
            Add<PlayerEquipment>(player);
            Add<PlayerBackpack>(player);
            PlayerEffects effects = player.AddComponent<PlayerEffects>();
            // The effect list is a HUD object, not part of the player, and one UiActiveEffectIcon
            // is placed under it.
            effects.listOfEffects = Go("Effects", _hud);
            Add<UiActiveEffectIcon>(Go("EffectIcon", effects.listOfEffects));
            PlayerGaugesHandler gauges = player.AddComponent<PlayerGaugesHandler>();
            GameObject gaugesHud = Go("Gauges", _hud);
            // The three gauges share one Gauges object on the HUD and are all given to the handler
            // before Wire(gauges).
            gauges.gOxygen = Gauge<PlayerGaugeOxygen>("Oxygen", gaugesHud);
            gauges.gThirst = Gauge<PlayerGaugeThirst>("Thirst", gaugesHud);
            gauges.gHealth = Gauge<PlayerGaugeHealth>("Health", gaugesHud);
            Wire(gauges);
            Add<PlayerStatus>(player);
            Add<PlayerView>(player);
            Add<PlayerAudio>(player);
            Add<PlayerParticles>(player);
            Add<PlayerGroundRelation>(player);
            Add<PlayerCameraShake>(player);
            Add<PlayerDirectEnvironment>(player);
            Add<PlayerVegetationAround>(player);
            Add<PlayerLarvaeAround>(player);
            Add<PlayerPerformances>(player);
            Add<PlayerAnimations>(player);
            Add<PlayerFallDamage>(player).fallDamage = 20;
            return player;
        }
    }
}
