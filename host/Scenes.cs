using UnityEngine;
using UnityEngine.SceneManagement;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The scenes the game loads, built in code as the editor would have saved them.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.RegisterScene("Intro", IntroScene.Build);
            SceneManager.RegisterScene(GameConfig.mainSceneName, GameScene.Build);
            SceneManager.RegisterScene(PrimeScene.sceneName, PrimeScene.Build);
            SectorScenes.Register();
        }
    }
}
