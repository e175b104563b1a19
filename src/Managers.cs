/*
 * Finds manager components on objects tagged "Manager" and caches each found component under its
 * type name. GetManager checks the cache first, then the tagged objects found earlier. It then
 * searches the tags once more before giving up with null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{

    public static class Managers
    {
        static GameObject[] managers;
        static Dictionary<string, UnityEngine.Object> managersDictionnary;

        /// <summary>
        /// Runs on first use of the class, so the first tag search happens then. Managers created
        /// later are found only after UpdateManagers.
        /// </summary>
        static Managers()
        {
            managersDictionnary = new Dictionary<string, UnityEngine.Object>();
            UpdateManagers();
        }
        public static void UpdateManagers()
        {
            managers = GameObject.FindGameObjectsWithTag("Manager");
        }

        public static T GetManager<T>() where T : UnityEngine.Object
        {
            string targetManagerTypeString = typeof(T).ToString();

            // The second test uses Unity's object truthiness, so a cached manager that has been
            // destroyed falls through to a fresh lookup.
            if (managersDictionnary.ContainsKey(targetManagerTypeString) && managersDictionnary[targetManagerTypeString])
            {
                return managersDictionnary[targetManagerTypeString] as T;
            }

            T tmpManager = TryToFindManagerInList<T>();
            if (!ReferenceEquals(tmpManager, null))
            {
                return tmpManager;
            }

            UpdateManagers();
            tmpManager = TryToFindManagerInList<T>();
            if (!ReferenceEquals(tmpManager, null))
            {
                return tmpManager;
            }

            return null;
        }

        /// <summary>
        /// Returns the first tagged object carrying a T, skipping destroyed entries, and overwrites
        /// the cache entry with it.
        /// </summary>
        static T TryToFindManagerInList<T>() where T : UnityEngine.Object
        {
            string targetManagerTypeString = typeof(T).ToString();

            foreach (GameObject manager in managers)
            {
                if (manager)
                {
                    T result = manager.GetComponent<T>();
                    if (result != null)
                    {
                        managersDictionnary[targetManagerTypeString] = result;
                        return result;
                    }
                }
            }
            return null;
        }

    }
}
