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
            SceneManager.RegisterScene("Intro", SceneBuilder.Scene(IntroScene.Build));
            SceneManager.RegisterScene(GameConfig.mainSceneName, SceneBuilder.Scene(GameScene.Build));
            SceneManager.RegisterScene(PrimeScene.sceneName, SceneBuilder.Scene(PrimeScene.Build));
            SectorScenes.Register();
        }
    }
}
