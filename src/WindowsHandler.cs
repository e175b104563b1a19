/*
 * Owns every UiWindow below it, keeps at most one open and tracks its type in openedUi. Opening
 * passes a short throttle and closes everything else. It then activates and opens the chosen
 * window, shows the menu post-process volume if the window asks for it and hides the listed scene
 * objects. Closing reverses those steps. Windows are found by type through GetWindowViaUiId, which
 * asks each window for its identifier.
 */
using System.Collections.Generic;
using BTAI;
using SpaceCraft;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
public class WindowsHandler : MonoBehaviour
{
    private float actionDelay = 0.2f;
    public GameObject postProcessMenusVolume;
    public List<GameObject> toHideWhenInWindow;
    float nextTimeAction;
    List<UiWindow> allUiWindows;
    DataConfig.UiType openedUi;
    static BaseHudHandler hudHandler;
    WindowsGamepadHandler windowsGamepadHandler;

    void Start()
    {
        nextTimeAction = Time.unscaledTime;
        // Inactive windows are included, because closed windows are kept deactivated.
        allUiWindows = new List<UiWindow>(GetComponentsInChildren<UiWindow>(true));
        hudHandler = Managers.GetManager<BaseHudHandler>();
        windowsGamepadHandler = Managers.GetManager<WindowsGamepadHandler>();
        // Closing everything at start leaves every window inactive and openedUi at Null.
        CloseAllWindows();

        if (GameConfig.IsDevBranch)
        {
            Invoke("OpenDevBranch", 1f);
        }
    }

    void OpenDevBranch()
    {
        OpenAndReturnUi(DataConfig.UiType.DevBranch);
    }

    public bool GetHasUiOpen()
    {
        return openedUi != DataConfig.UiType.Null;
    }

    public DataConfig.UiType GetOpenedUi()
    {
        return openedUi;
    }

    /// <summary>
    /// Throttles opening to one action per 0.2 seconds of unscaled time.
    /// </summary>
    bool CanAct()
    {
        if (Time.unscaledTime > nextTimeAction)
        {
            nextTimeAction = Time.unscaledTime + actionDelay;

            return true;
        }

        return false;
    }
    public void ToggleUi(DataConfig.UiType _uiId)
    {
        UiWindow window = GetWindowViaUiId(_uiId);
        // An inactive window is opened, still subject to the throttle. An active one closes every
        // window.
        if (!window.gameObject.activeSelf)
        {
            OpenAndReturnUi(_uiId);
        }
        else if (window.gameObject.activeSelf)
            CloseAllWindows();
    }

    public UiWindow OpenAndReturnUi(DataConfig.UiType _uiId)
    {
        // A throttled open returns null, so callers must handle a null window.
        if (!CanAct())
            return null;
        CloseAllWindows();
        // openedUi is set after CloseAllWindows, because that call resets it to Null.
        openedUi = _uiId;
        UiWindow uiWindow = GetWindowViaUiId(_uiId);


        // Gamepad selection is reset before OnOpen, so the first line the window selects while
        // opening takes focus.
        windowsGamepadHandler.OnNewlyOpenedUi();
        uiWindow.gameObject.SetActive(true);
        uiWindow.OnOpen();

        // CloseAllWindows has just turned the volume off. It comes back on only for windows that
        // ask for it.
        if (uiWindow.GetShouldDisplayPostProcessLayer())
            postProcessMenusVolume.SetActive(true);

        foreach (GameObject gameObject in toHideWhenInWindow)
        {
            if (gameObject != null)
                gameObject.SetActive(false);
        }
        hudHandler.CleanCursorText();
        return uiWindow;
    }
    public void CloseAllWindows()
    {


        foreach (UiWindow uiWindow in allUiWindows)
        {
            // Each window is closed through its identifier, and only active ones get OnClose.
            CloseWindow(uiWindow.GetUiIdentifier());
        }
        foreach (GameObject gameObject in toHideWhenInWindow)
        {
            if (gameObject != null)
                gameObject.SetActive(true);
        }

        openedUi = DataConfig.UiType.Null;
    }
    void CloseWindow(DataConfig.UiType _uiId)
    {
        UiWindow uiWindow = GetWindowViaUiId(_uiId);
        if (uiWindow.gameObject.activeSelf)
        {
            uiWindow.OnClose();
            uiWindow.gameObject.SetActive(false);
        }

        // The post-process volume is turned off on every call, even for a window that was already
        // closed.
        postProcessMenusVolume.SetActive(false);
    }


    public UiWindow GetWindowViaUiId(DataConfig.UiType _uiId)
    {
        foreach (UiWindow uiWindow in allUiWindows)
        {
            if (uiWindow.GetUiIdentifier() == _uiId)
                return uiWindow;
        }
        return null;
    }

    public GameObject GetUiWindowGameObject(DataConfig.UiType _uiId)
    {
        return GetWindowViaUiId(_uiId).gameObject;
    }

    public void ReplaceUiWindow(DataConfig.UiType _uiId, UiWindow _uiWindow)
    {
        int idCounter = 0;

        foreach (UiWindow uiWindow in allUiWindows)
        {
            // A window of that type must already be in the list. Its slot is overwritten with the
            // new window.
            if (uiWindow.GetUiIdentifier() == _uiId)
                break;

            idCounter++;
        }

        allUiWindows[idCounter] = _uiWindow;
    }
}
}
