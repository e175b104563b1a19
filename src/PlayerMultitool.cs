using Steamworks;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// Handle the logic for the multitool
    /// It handles the different states, the different modules
    /// It is also the module that sets the lights
    /// </summary>
    public class PlayerMultitool : MonoBehaviour
    {
        private MultiToolScreen multiToolScreen;
        private MultiToolMine multiToolMine;
        private MultiToolLight multiToolLight;
        //next two bool are setup in the player status when an item is equipped
        private bool canUseLight = false;
        private bool lightIsOn = false;

        // brings a security time between each tool change to avoid spam change when repositionning the items
        private float securityTime = 0.15f;

        private float timePreviousTime;

        private int currentStateIndex = 0;

        readonly List<DataConfig.MultiToolState> enabledStates = new List<DataConfig.MultiToolState>() { };
        private GameSettingsHandler gameSettingsHandler;
        // initialized to 1, then set when the light can be used
        private int lightTier = 1;

        private PlayerCanAct playerCanAct;

        private void Start()
        {
            // Start is also called from the public methods below, so this guard makes the setup
            // run only once. Null is added first so that it sits at index 0.
            if (multiToolScreen == null)
            {
                // it is not called directly because the EquipItem is called before, in the PlayerEquipmentSelection
                multiToolScreen = GetComponentInChildren<MultiToolScreen>();
                multiToolMine = GetComponentInChildren<MultiToolMine>();
                multiToolLight = GetComponentInChildren<MultiToolLight>();
                gameSettingsHandler = Managers.GetManager<GameSettingsHandler>();
                playerCanAct = GetComponent<PlayerCanAct>();
                AddEnabledState(DataConfig.MultiToolState.Null);
                SetState(DataConfig.MultiToolState.Null);
                timePreviousTime = Time.time;
            }
        }

        public void AddEnabledState(DataConfig.MultiToolState _multiToolState)
        {
            // This can be called before Unity runs Start, so the setup is forced here first.
            Start();
            // A state that is already enabled is not added again, so the arrow count never counts
            // duplicates.
            if (!enabledStates.Contains(_multiToolState))
            {
                enabledStates.Add(_multiToolState);
            }
            multiToolScreen.ShowOrHideArrows(enabledStates.Count);
        }
        public void RemoveEnabledState(DataConfig.MultiToolState _multiToolState)
        {
            Start();
            if (enabledStates.Contains(_multiToolState))
            {
                enabledStates.Remove(_multiToolState);
            }
            // if we just removed the item we are holding, we force the switch to the first state
            currentStateIndex = 0;
            multiToolScreen.SetState(enabledStates[currentStateIndex]);
            multiToolScreen.ShowOrHideArrows(enabledStates.Count);
            PopulateState(enabledStates[currentStateIndex]);
        }

        public bool HasEnabledState(DataConfig.MultiToolState _multiToolState)
        {
            return enabledStates.Contains(_multiToolState);
        }

        // Player input is going through the PlayerInputsManager
        public void InputOnRotateObject(Vector2 rotate)
        {
            if (!playerCanAct.GetCanMove())
            {
                return;
            }
            if (GetComponent<PlayerBuilder>().GetIsGhostExisting())
            {
                return;
            }
            // With securityTime at 0.15, a scroll event that comes within 0.15 s of the last
            // change is dropped.
            if (Time.time < timePreviousTime + securityTime)
            {
                return;
            }
            timePreviousTime = Time.time;

            // scroll up
            if (rotate.y > 0)
            {
                // Scrolling up from index 0 wraps to the last state. With 3 states, the index goes
                // 0 to 2.
                currentStateIndex = currentStateIndex > 0 ? currentStateIndex - 1 : enabledStates.Count - 1;

            }
            // scroll down
            else
            {
                // Scrolling down from the last state wraps to 0. With 3 states, the index goes 2
                // to 0.
                currentStateIndex = currentStateIndex < enabledStates.Count - 1 ? currentStateIndex + 1 : 0;
            }

            GetComponent<PlayerAudio>().PlayChangeTool();
            PopulateState(enabledStates[currentStateIndex]);
        }

        public void SetState(DataConfig.MultiToolState _state)
        {
            // A state that is not enabled is ignored, and the current index stays unchanged.
            if (enabledStates.Contains(_state))
            {
                currentStateIndex = enabledStates.IndexOf(_state);
                PopulateState(enabledStates[currentStateIndex]);
            }
        }

        public DataConfig.MultiToolState GetState()
        {
            Start();
            return (enabledStates[currentStateIndex]);
        }

        // no need to add a new sub function for each state
        private void PopulateState(DataConfig.MultiToolState _state)
        {
            multiToolScreen.SetState(_state);
        }
        public MultiToolMine GetMultiToolMine()
        {
            Start();
            return multiToolMine;
        }

        // from screen toggle button, from loading situation or from doing resources activation
        public void SetCanUseLight(bool _canUseLight, int _lightTier)
        {
            canUseLight = _canUseLight;

            // The tier is stored before any SetLight call so that the light uses the new tier.
            lightTier = _lightTier;

            // If we can't use the lights, switch them off
            if (!canUseLight)
            {
                lightIsOn = false;
                // This only forces the light off. Gaining the light does not switch it on.
                SetLight();
            }
        }
        // from multitool ui
        public void ToggleLight()
        {
            lightIsOn = !lightIsOn;
            SetLight();
        }
        public void SetLight()
        {
            // If we can't switch on the lights but we are trying to switch it on, display a warning
            if (!canUseLight && !gameSettingsHandler.GetCurrentGameSettings().GetCanAlwaysUseLight())
            {
                // The warning only shows when turning on was attempted. The game setting can
                // bypass the whole check.
                if (lightIsOn == true)
                {
                    Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_warn_no_light_chip");
                }
                lightIsOn = false;
            }
            // The change sound plays on every call, including when the light is forced off.
            GetComponent<PlayerAudio>().PlayChangeTool();
            multiToolLight.SetLightStatus(lightIsOn, lightTier);
            multiToolScreen.ShowLight(lightIsOn);
        }
    }
}
