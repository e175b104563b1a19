/*
 * Spawns timed information entries into a grid. The grid is emptied at start, and each entry is
 * created from a prefab that must carry an InformationDisplayer.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class InformationsDisplayer : MonoBehaviour
    {
        public GameObject informationDisplayerGameObject;
        public GameObject grid;

        public void Start()
        {
            GameObjects.DestroyAllChildren(grid, false);
        }

        public void AddInformation(float _lifeTime, string _text, DataConfig.UiInformationsType _inforamtionType, Sprite _sprite = null)
        {
            // Trailer builds show no information entries at all.
            if (GameConfig.IsTrailerBuild)
            {
                return;
            }
            
            GameObject newInformation =  Instantiate(informationDisplayerGameObject, grid.transform);
            newInformation.GetComponent<InformationDisplayer>().SetDisplay(_text, _sprite, _inforamtionType);
            // The entry destroys itself after _lifeTime seconds. No other cleanup is needed.
            Destroy(newInformation, _lifeTime);
        }
    }
}
