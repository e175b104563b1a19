/*
 * Routes player input to the player's other components and to global managers. Start caches
 * sibling components and the gamepad window handler, and the handlers rely on those fields. Update
 * polls run, jump and gamepad look every frame as continuous values. The On* methods are message
 * handlers called by the input system for discrete actions, and most of them only forward to a
 * public *Dispatcher method so other code can trigger the same behavior without an input event.
 * Several handlers check IsTyping first, and the dev handlers act only while the dev key is held.
 */
using GameOptionsUtility;
using UnityEngine;
using UnityEngine.InputSystem;
namespace SpaceCraft
{
    /// <summary>
    /// Redirect macro inputs like Unity new input system and key press to required components
    /// </summary>
    public class PlayerInputDispatcher : MonoBehaviour
    {
        public InputActionReference runAction;

        public InputActionReference jumpAction;

        /// <summary>
        /// Held modifier: the dev handlers below act only while it reads exactly 1.
        /// </summary>
        public InputActionReference devSecretKey;

        /// <summary>
        /// Held modifier passed to the builder on action and on rotate.
        /// </summary>
        public InputActionReference accessibilityKey;

        /// <summary>
        /// Gamepad look stick; it is polled in Update, not handled as a message.
        /// </summary>
        public InputActionReference lookController;
        private PlayerActionController playerActionController;

        private PlayerAimController playerAimController;

        private PlayerLookable playerLookable;

        private PlayerMovable playerMovable;

        private PlayerBuilder playerBuilder;

        private PlayerMultitool playerMultitool;

        private PlayerEquipment playerEquipment;

        private PlayerAudio playerAudio;

        private PlayerStatus playerStatus;

        private WindowsGamepadHandler windowsGamepadHandler;

        /// <summary>
        /// Components are looked up once here, so any handler that runs before Start finds these
        /// fields null.
        /// </summary>
        void Start()
        {
            playerActionController = GetComponent<PlayerActionController>();
            playerAimController = GetComponent<PlayerAimController>();
            playerLookable = GetComponent<PlayerLookable>();
            playerMovable = GetComponent<PlayerMovable>();
            playerBuilder = GetComponent<PlayerBuilder>();
            playerMultitool = GetComponent<PlayerMultitool>();
            playerEquipment = GetComponent<PlayerEquipment>();
            playerAudio = GetComponent<PlayerAudio>();
            playerStatus = GetComponent<PlayerStatus>();
            windowsGamepadHandler = Managers.GetManager<WindowsGamepadHandler>();
        }

        void Update()
        {
            // Run and jump are read every frame and sent to both movement and audio, so both see
            // the release value 0 as well as the press.
            var isRunning = runAction.action.ReadValue<float>();
            playerMovable.InputOnRun(isRunning);
            playerAudio.InputOnRun(isRunning);

            var jumpValue = jumpAction.action.ReadValue<float>();
            playerMovable.InputOnJump(jumpValue);
            playerAudio.InputOnJump(jumpValue);

            var controllerLookDirection = lookController.action.ReadValue<Vector2>();
            // A resting stick reads zero and is skipped, so the mouse delta stored in
            // PlayerLookable isn't overwritten and the controller flag is set only when the stick
            // moves.
            if (controllerLookDirection != Vector2.zero)
            {
                GamepadConfigHandler.SetIsUsingController(true);
                // Passing true makes PlayerLookable multiply the value by its gamepad sensitivity
                // before storing it.
                playerLookable.InputOnLookDirection(controllerLookDirection * Vector2.one, true);
            }
        }

        #region general controls
        void OnMove(InputValue value)
        {
            OnMoveDispatcher(value.Get<Vector2>());
        }
        public void OnMoveDispatcher(Vector2 moveValue)
        {
            playerMovable.InputOnMove(moveValue);
            playerAudio.InputOnMove(moveValue);
        }
        void OnLookDirection(InputValue value)
        {
            OnLookDirectionDispatcher(value.Get<Vector2>());
        }
        /// <summary>
        /// Mouse deltas go through without the controller flag, so gamepad sensitivity isn't
        /// applied to them.
        /// </summary>
        public void OnLookDirectionDispatcher(Vector2 mouseDelta)
        {
            playerLookable.InputOnLookDirection(mouseDelta);
        }

        void OnAction()
        {
            OnActionDispatcher();
        }
        void OnActionKey()
        {
            OnActionDispatcher();
        }
        /// <summary>
        /// Shared by the mouse action and the action key; the builder also gets whether the
        /// accessibility key is held.
        /// </summary>
        public void OnActionDispatcher()
        {
            playerActionController.InputOnAction();
            playerBuilder.InputOnAction(IsPressingAccessibilityKey());
        }

        /// <summary>
        /// Gamepad-only window commands go straight to the gamepad window handler and have no
        /// Dispatcher counterpart.
        /// </summary>
        void OnControllerActionUI()
        {
            windowsGamepadHandler.OnSelectedViaController();
        }

        void OnControllerConsume()
        {
            windowsGamepadHandler.OnConsumeViaController();
        }

        void OnControllerDrop()
        {
            windowsGamepadHandler.OnDropViaController();
        }

        void OnCancelAction()
        {
            OnCancelActionDispatcher();
        }
        public void OnCancelActionDispatcher()
        {
            playerBuilder.InputOnCancelAction();
        }

        void OnMousePosition(InputValue value)
        {
            OnMousePositionDispatcher(value.Get<Vector2>());
        }
        public void OnMousePositionDispatcher(Vector2 mousePosition)
        {
            playerAimController.InputOnMousePosition(mousePosition);
        }
        void OnOpenInventory()
        {
            OnOpenInventoryDispatcher();
        }

        public void OnOpenInventoryDispatcher()
        {
            if (IsTyping())
                return;
            var _windowsHandler = Managers.GetManager<WindowsHandler>();
            // With any window open, the key closes everything instead of opening equipment;
            // equipment toggles only when nothing is open.
            if (_windowsHandler.GetHasUiOpen() == true)
            {
                _windowsHandler.CloseAllWindows();
                return;
            }
            _windowsHandler.ToggleUi(DataConfig.UiType.Equipment);
        }

        void OnOpenConstruction()
        {
            OnOpenConstructionDispatcher();
        }

        public void OnOpenConstructionDispatcher()
        {
            if (IsTyping())
                return;
            // Construction opens only when the multitool's build state is enabled or the current
            // game settings allow free crafting; otherwise a warning cursor text is shown for 2
            // seconds.
            if (playerMultitool.HasEnabledState(DataConfig.MultiToolState.Build) || Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft())
            {
                Managers.GetManager<WindowsHandler>().ToggleUi(DataConfig.UiType.Construction);
                playerMultitool.SetState(DataConfig.MultiToolState.Null); // in order to reset the window position
                playerMultitool.SetState(DataConfig.MultiToolState.Build);
            }
            else
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_warn_no_constr_chip", 2f, "");
            }
        }

        void OnEscape()
        {
            OnEscapeDispatcher();
        }

        public void OnEscapeDispatcher()
        {
            // Escape closes open windows first; the pause window toggles only when nothing is
            // open.
            if (Managers.GetManager<WindowsHandler>().GetHasUiOpen() == true)
            {
                Managers.GetManager<WindowsHandler>().CloseAllWindows();
            }
            else
            {
                Managers.GetManager<WindowsHandler>().ToggleUi(DataConfig.UiType.Pause);
            }
        }

        void OnRotateObject(InputValue value)
        {
            OnRotateObjectDispatcher(value.Get<Vector2>());
        }
        /// <summary>
        /// A key press has no scroll value, so it sends the fixed vector (0, 360) along the same
        /// path as a scroll.
        /// </summary>
        void OnRotateObjectKey()
        {
            OnRotateObjectDispatcher(new Vector2(0, 360));
        }

        /// <summary>
        /// Both the builder and the multitool receive the rotation; the builder also gets the
        /// accessibility key state.
        /// </summary>
        public void OnRotateObjectDispatcher(Vector2 mouseScroll)
        {
            playerBuilder.InputOnRotateObject(mouseScroll, IsPressingAccessibilityKey());
            playerMultitool.InputOnRotateObject(mouseScroll);
        }

        void OnToggleLight()
        {
            // The typing check sits in the message handler, so direct calls to
            // OnToggleLightDispatcher skip it.
            if (IsTyping())
                return;
            OnToggleLightDispatcher();
        }
        public void OnToggleLightDispatcher()
        {
            playerMultitool.ToggleLight();
        }

        void OnPressEnter()
        {
            OnPressEnterDispatcher();
        }
        public void OnPressEnterDispatcher()
        {
            // Enter closes windows only when the text input window is the one open.
            if (Managers.GetManager<WindowsHandler>().GetOpenedUi() == DataConfig.UiType.TextInput)
            {
                Managers.GetManager<WindowsHandler>().CloseAllWindows();
            }
        }

        void OnShowFeedback()
        {
            OnShowFeedbackDispatcher();
        }

        public void OnShowFeedbackDispatcher()
        {
            Managers.GetManager<WindowsHandler>().ToggleUi(DataConfig.UiType.Feedback);
        }

        void OnShowMap()
        {
            OnShowMapDispatcher();
        }

        public void OnShowMapDispatcher()
        {
            if (IsTyping())
                return;
            // Without the map chip equipped the key does nothing.
            if (playerEquipment.GetHasMapChip())
            {
                Managers.GetManager<WindowsHandler>().ToggleUi(DataConfig.UiType.Map);
            }
        }
        void OnPhotoMode()
        {
            OnPhotoModeDispatcher();
        }
        public void OnPhotoModeDispatcher()
        {
            // Each of the three visuals is flipped on its own, so they keep their on/off states
            // relative to each other.
            Managers.GetManager<VisualsToggler>().ToggleUi();
            Managers.GetManager<VisualsToggler>().ToggleHand();
            Managers.GetManager<VisualsToggler>().ToggleWorldUiCamera();

        }

        void OnUnstuck()
        {
            OnUnstuckDispatcher();
        }

        public void OnUnstuckDispatcher()
        {
            playerMovable.InputOnUnstuck();
        }

        void OnCloseUi()
        {
            OnCloseUiDispatcher();
        }

        public void OnCloseUiDispatcher()
        {
            Managers.GetManager<WindowsHandler>().CloseAllWindows();
        }


        /// <summary>
        /// Returns false when no WindowsHandler exists, so the callers then go ahead; otherwise
        /// true only while the feedback or text input window is open.
        /// </summary>
        bool IsTyping()
        {
            if (Managers.GetManager<WindowsHandler>() == null)
                return false;
            if (Managers.GetManager<WindowsHandler>().GetOpenedUi() == DataConfig.UiType.Feedback)
                return true;
            if (Managers.GetManager<WindowsHandler>().GetOpenedUi() == DataConfig.UiType.TextInput)
                return true;
            return false;
        }
        #endregion

        #region accessibility keys
        public bool IsPressingAccessibilityKey()
        {
            // The value must equal 1 exactly, so a partly pressed analog input doesn't count.
            return (accessibilityKey.action.ReadValue<float>() == 1);
        }
        #endregion

        #region dev secret keys
        void OnBlockView()
        {
            OnBlockViewDispatcher();
        }
        public void OnBlockViewDispatcher()
        {
            if (!Application.isEditor)
                return;
            if (IsTyping())
                return;
            GetComponent<PlayerCanAct>().SetDevBlockView();
        }
        void OnSwitchFlyMode()
        {
            // With the dev key held this toggles fly mode; without it, trailer builds call
            // ToggleBuild on the first TrailerEvolution found in the scene.
            if (IsPressingDevKey() == true)
            {
                playerMovable.ToggleFlyMode();
            }
            else
            {
                if (GameConfig.IsTrailerBuild)
                {
                    UnityEngine.Object.FindObjectOfType<TrailerEvolution>().ToggleBuild();
                }
            }
        }
        public void OnTogglePlayMode()
        {
            // With the dev key held this toggles play mode; without it, trailer builds launch the
            // events of the first TrailerAsteroid found.
            if (IsPressingDevKey() == true)
            {
                Managers.GetManager<GameSettingsHandler>().TogglePlayMode();
            }
            else
            {
                if (GameConfig.IsTrailerBuild)
                {
                    UnityEngine.Object.FindObjectOfType<TrailerAsteroid>().LaunchTrailerEvents();
                }
            }
        }
        public void OnToggleUi()
        {
            if (IsPressingDevKey() == false)
                return;
            Managers.GetManager<VisualsToggler>().ToggleUi();
        }

        public void OnToggleHand()
        {
            if (IsPressingDevKey() == false)
                return;
            Managers.GetManager<VisualsToggler>().ToggleHand();
        }
        public void OnToggleBalancing()
        {
            if (IsPressingDevKey() == false)
                return;
            Managers.GetManager<WindowsHandler>().ToggleUi(DataConfig.UiType.Balancing);
        }
        public void OnToggleTerrainPerf()
        {
            if (IsPressingDevKey() == false)
                return;
            Managers.GetManager<TerrainPerformanceHandler>().ToogleAllPerfs();
        }

        public void OnToggleCameraSmoothing()
        {
            if (IsPressingDevKey() == false)
                return;
            playerLookable.ToggleCameraSmoothing();
        }
        bool IsPressingDevKey()
        {
            return (devSecretKey.action.ReadValue<float>() == 1);
        }
        #endregion

        void OnPressWishlist()
        {
            // Opens the store page URL from GameConfig with the system's URL handler.
            Application.OpenURL(GameConfig.SteamStorePageUrl);
        }

    }
}
