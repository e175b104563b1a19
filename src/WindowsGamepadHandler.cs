/*
 * Connects gamepad input to open UI windows. The component starts disabled and is enabled by the
 * first controller button press. After that, while a window is open, Update watches the event
 * system selection, fires hover handlers on each newly selected object and moves the mouse cursor
 * onto it. Button presses are forwarded as controller actions to the last selected object, and
 * WindowsHandler resets the selection state when a new window opens.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using SpaceCraft;

namespace SpaceCraft
{
public class WindowsGamepadHandler : MonoBehaviour
{
    private GameObject previousSelected;
    private bool hasSelectedFirstItem;
    private WindowsHandler windowsHandler;
    void Start()
    {
        enabled = false;
        windowsHandler = Managers.GetManager<WindowsHandler>();
    }

    void Update()
    {
        if (windowsHandler.GetOpenedUi() == DataConfig.UiType.Null)
            return;

        GameObject currentSelected = EventSystem.current.currentSelectedGameObject;
        // Work happens only when the selection changes, so hover handlers fire once per selection.
        if (previousSelected == currentSelected)
            return;

        if (currentSelected == null)
            return;
        if (currentSelected.GetComponent<EventHoverShowGroup>() != null)
        {
            currentSelected.GetComponent<EventHoverShowGroup>().OnImageHovered();
        }

        if (currentSelected.GetComponent<EventGamepadHover>() != null)
        {
            currentSelected.GetComponent<EventGamepadHover>().OnControllerHover();

        }
        // The cursor warp is deferred by 0.02 seconds and reads previousSelected, which is set on
        // the next line.
        Invoke("ForceUpdateMousePositionOnSelection", 0.02f);
        previousSelected = currentSelected;
    }

    void ForceUpdateMousePositionOnSelection()
    {
        if (!GamepadConfigHandler.GetIsUsingController())
            return;
        if (previousSelected != null)
        {
            // The cursor is placed 10 units below the selected object's position.
            Mouse.current.WarpCursorPosition(previousSelected.transform.position - (Vector3.up * 10f));
        }

    }
    public void OnSelectedViaController()
    {

        PressButton(DataConfig.ControllerActions.Action);
    }

    public void OnConsumeViaController()
    {
        PressButton(DataConfig.ControllerActions.Consume);
    }

    public void OnDropViaController()
    {
        PressButton(DataConfig.ControllerActions.Drop);
    }
    void PressButton(DataConfig.ControllerActions _action)
    {
        // Enabling here starts Update, which otherwise never runs after Start disabled it.
        enabled = true;
        GamepadConfigHandler.SetIsUsingController(true);
        if (windowsHandler.GetOpenedUi() == DataConfig.UiType.Null)
            return;

        if (previousSelected != null && previousSelected.GetComponent<EventGamepadAction>() != null)
        {
            previousSelected.GetComponent<EventGamepadAction>().OnControllerAction(_action);
        }

    }

    public void SelectForController(GameObject _gameObjectToSelect, bool _ignoreFirstItemSelectedCheck = false)
    {
        if (!GamepadConfigHandler.GetIsUsingController())
            return;
        // Only the first selection after OnNewlyOpenedUi is applied, unless the caller forces it
        // with the flag.
        if (!hasSelectedFirstItem || _ignoreFirstItemSelectedCheck)
        {
            EventSystem.current.SetSelectedGameObject(_gameObjectToSelect);
            hasSelectedFirstItem = true;
        }
    }

    public void OnNewlyOpenedUi()
    {
        hasSelectedFirstItem = false;
        previousSelected = null;
    }

}
}
