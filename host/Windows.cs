using UnityEngine;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The HUD handlers and the windows that WindowsHandler opens, under the HUD canvas.
    /// </summary>
    public static class Windows
    {
        public static void Build(GameObject _hud)
        {
            GameObject windows = Go("Windows", _hud);
            windows.tag = "Manager";
            Add<WindowsHandler>(windows);
            Hud(_hud);
        }

        private static void Hud(GameObject _hud)
        {
            GameObject handlers = Go("HudHandlers", _hud);
            handlers.tag = "Manager";
            Add<BaseHudHandler>(handlers);
            Add<DisplayersHandler>(handlers);
            Add<PopupsHandler>(handlers);
            Add<CanvasCompass>(handlers);
        }
    }
}
