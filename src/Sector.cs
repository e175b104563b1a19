/*
 * Additively loads and unloads the scene named after this GameObject, called from SectorEnter and
 * SectorExit triggers. Decoy objects stand in for the scene's content: they are hidden once
 * loading completes and shown again after unloading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

namespace SpaceCraft
{
    public class Sector : MonoBehaviour
    {

        public List<GameObject> decoyGameObjects;

        int sectorExitDistance = 30;
        int sectorEnterDistance = 15;

        // Start is called before the first frame update
        void Start()
        {
            gameObject.layer = LayerMask.NameToLayer(GameConfig.layerSectorName);
        }


        public void LoadSector() 
        {
            string sectorName = gameObject.name;
            // Returns early if a scene with this name is already listed, so repeated trigger
            // entries don't load it twice.
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                if (SceneManager.GetSceneAt(i).name.Equals(sectorName))
                {
                    return;
                }
            }

            AsyncOperation obj = SceneManager.LoadSceneAsync(sectorName, LoadSceneMode.Additive);

            // The completion callback is hooked up only when there are decoys to toggle.
            if(decoyGameObjects.Count > 0)
            {
                obj.completed += SceneLoaded;
            }
        }


        public void UnloadSector()
        {
            string sectorName = gameObject.name;
            // Only a scene that is already loaded gets unloaded.
            if (!SceneManager.GetSceneByName(sectorName).isLoaded)
            {
                return;
            }

            AsyncOperation obj = SceneManager.UnloadSceneAsync(sectorName);

            if (decoyGameObjects.Count > 0)
            {
                obj.completed += SceneUnLoaded;
            }
        }


        void HandleDecoyItems(bool _show)
        {
            foreach (GameObject go in decoyGameObjects)
            {
                go.SetActive(_show);
            }
        }


        void SceneLoaded(AsyncOperation obj)
        {
            HandleDecoyItems(false);
        }
        void SceneUnLoaded(AsyncOperation obj)
        {
            HandleDecoyItems(true);
        }

    }
}
