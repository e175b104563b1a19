using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// MachineFlockSpawnerInteractive enable/disable some gameobject according to the sub category of the items used in the larvea machine
    /// </summary>
    public class MachineFlockSpawnerInteractive : MonoBehaviour
    {
        /// <summary>
        /// Pairs by position with gameObjectsToShow and gameObjectsToHide; all three lists must
        /// line up.
        /// </summary>
        public List<DataConfig.ItemSubCategory> subCategories;
        public List<GameObject> gameObjectsToShow;
        public List<GameObject> gameObjectsToHide;

        private void Start()
        {
            HideAll();
        }

        /// <summary>
        /// Change the active of gameobjects in function of the subcategory passed
        /// </summary>
        /// <param name="_group"></param>
        /// <param name="_addedFlock"></param>
        public void OnSpawnChange(GroupItem _group, bool _addedFlock)
        {
            // Only the latest changed sub category is shown; others are reset even if their items
            // are still stored.
            HideAll();
            int index = subCategories.IndexOf(_group.GetItemSubCategory());
            if(index >= 0)
            {
                gameObjectsToShow[index].SetActive(_addedFlock);
                // Adding shows the object and hides its counterpart; removing does the opposite.
                gameObjectsToHide[index].SetActive(!_addedFlock);
            }
        }

        /// <summary>
        /// Hide all serialized gameobject at the start of the game, and for every change of the machine
        /// </summary>
        private void HideAll()
        {
            foreach (GameObject gameObject in gameObjectsToShow)
            {
                gameObject.SetActive(false);
            }

            foreach (GameObject gameObject in gameObjectsToHide)
            {
                gameObject.SetActive(true);
            }
        }
    }
}
