/*
 * Loads a planet scene by id, then initializes the world systems that depend on it. If the scene
 * is already open, setup runs at once. Otherwise the scene loads additively and setup runs from
 * the async completion callback. Setup initializes the water, terrain, meteo, environment and
 * asteroid handlers, frees the player, fires planetIsLoaded, hides the loading screen and sets
 * isLoaded.
 */
namespace SpaceCraft
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.SceneManagement;

	public class PlanetLoader : MonoBehaviour
	{
		public GameObject loadingScreen;
		public PlanetIsLoaded planetIsLoaded;
		public List<PlanetData> availablePlanets;
		private PlanetData selectedPlanet;
		private bool isLoaded = false;

		public void LoadPlanet(string _id)
		{
			// There is no break after a match, so duplicate ids each trigger a load. An unknown id
			// does nothing.
			foreach(PlanetData _planetData in availablePlanets)
			{
				if(_planetData.GetPlanetId() == _id)
				{
					LoadScene(_planetData);
				}
			}
		}

		private void LoadScene(PlanetData _planetToLoad)
		{
			loadingScreen.SetActive(true);
			string _nameSceneToLoad = _planetToLoad.GetPlanetSceneName();
			// Stored for HandleDataAfterLoad, which receives only the AsyncOperation from the
			// callback.
			selectedPlanet = _planetToLoad;
			// If 2 scenes depending on game
			for (int _i = 0; _i < SceneManager.sceneCount; _i++)
			{
				if (SceneManager.GetSceneAt(_i).name == _nameSceneToLoad)
				{
					// The AsyncOperation argument is never read, so null is passed when the scene
					// is already open.
					HandleDataAfterLoad(null);
					return;
				}
			}
			// Start loading the Scene asynchronously
			SceneManager.LoadSceneAsync(_nameSceneToLoad, LoadSceneMode.Additive).completed += HandleDataAfterLoad;
		}

		private void HandleDataAfterLoad(AsyncOperation obj)
		{
			Managers.GetManager<WaterHandler>().InitWaterVolumes();
			Managers.GetManager<TerrainVisualsHandler>().InitTerrainVisualsHandler();
			Managers.GetManager<TerrainPerformanceHandler>().InitTerrainsPerformancesHandler();
			Managers.GetManager<MeteoHandler>().InitMeteoHandler(selectedPlanet.GetPlanetMeteoEvents());
			Managers.GetManager<EnvironmentUpdater>().InitEnvironmentUpdate();
			Managers.GetManager<AsteroidsHandler>().InitAsteroidsHandler();
			// Set liberate cursor after loading
			Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerCanAct().LiberateAfterPlanetLoading();
			// The delegate is null when nothing has subscribed.
			if (planetIsLoaded != null)
			{
				planetIsLoaded();
			}
			loadingScreen.SetActive(false);
			isLoaded = true;
		}

		public bool GetIsLoaded()
		{
			return isLoaded;
		}
	}
}
