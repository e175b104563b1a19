/*
 * Builds a scene picker. Awake clones a template button for each build-settings scene whose path
 * lacks "sector" or "Sector" and labels each clone with that path, then hides the loading canvas
 * and the template and subscribes to scene loads. A click turns the label into a scene name, shows
 * the loading canvas and, after 0.2 s, starts an async load. OnSceneLoaded hides the loading
 * canvas again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using System.Collections;

namespace SpaceCraft
{
    public class SceneSwitcher : MonoBehaviour
    {
        SceneSwitcher Instance;
        public GameObject canvasScenesBtn;
        public GameObject canvasLoading;
        public GameObject grid;
        public GameObject buttonTemplate;
        string globalSceneName;
        void Awake()
        {
            Instance = this;
            CreateGridScenes();
            CleanUp();
        }
        void CleanUp()
        {
            canvasLoading.SetActive(false);
            buttonTemplate.SetActive(false);
            // From here on, every scene load calls OnSceneLoaded.
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        void CreateGridScenes()
        {
            for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
            {
                string path = SceneUtility.GetScenePathByBuildIndex(i);
                if (path.Contains("sector") || path.Contains("Sector"))
                {
                    continue;
                }
                GameObject newButton = Instantiate(buttonTemplate);
                newButton.GetComponentInChildren<TextMeshProUGUI>().text = path;
                newButton.transform.SetParent(grid.transform);
                // Clones are activated explicitly because the template they copy is deactivated in
                // CleanUp.
                newButton.gameObject.SetActive(true);
            }
        }
        public void OnClickButton()
        {
            // The clicked button must be the EventSystem's current selection, because its label
            // text is the scene path.
            string str = EventSystem.current.currentSelectedGameObject.GetComponentInChildren<TextMeshProUGUI>().text;
            Debug.Log("Load Scene : " + str);
            // Keeps the text after the last '/' and before the first '.':
            // "Assets/Scenes/Intro.unity" becomes "Intro".
            LaunchScene(str.Split('/')[str.Split('/').Length - 1].Split('.')[0]);
            canvasScenesBtn.SetActive(false);
        }
        void OnSecretDevKey()
        {
            {
                canvasScenesBtn.SetActive(!canvasScenesBtn.activeSelf);
            }
        }
        /// <summary>
        /// Invoke cannot pass arguments, so the scene name is kept in globalSceneName until
        /// StartLoadScene reads it 0.2 s later.
        /// </summary>
        public void LaunchScene(string sceneName)
        {
            canvasLoading.SetActive(true);
            globalSceneName = sceneName;
            Invoke("StartLoadScene", 0.2f);
        }
        void StartLoadScene()
        {
            StartCoroutine(LoadYourAsyncScene(globalSceneName));
        }
        IEnumerator LoadYourAsyncScene(string sceneName)
        {
            // The Application loads the Scene in the background as the current Scene runs.
            // This is particularly good for creating loading screens.

            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName);

            // Wait until the asynchronous scene fully loads
            while (!asyncLoad.isDone)
            {
                yield return null;
            }
        }
        void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (canvasLoading != null)
            {
                canvasLoading.SetActive(false);
            }
            if (Instance.canvasLoading != null)
            {
                Instance.canvasLoading.SetActive(false);
            }
        }
    }
}
