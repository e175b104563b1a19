/*
 * On Awake, sets the save file name and then resets all world units from a fresh
 * JsonableWorldState.
 */
using UnityEngine;


namespace SpaceCraft
{
    public class TrailerCleanVar : MonoBehaviour
    {
        public string saveFileName;

        void Awake()
        {
            Managers.GetManager<SavedDataHandler>().SetSaveFileName(saveFileName);
            JsonableWorldState originalJsonableWorldState = new JsonableWorldState();
            Managers.GetManager<WorldUnitsHandler>().CreateAndSetUnits(originalJsonableWorldState);
        }

    }
}
