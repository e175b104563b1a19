using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class ShowChildSectors : MonoBehaviour
    {
        public List<Sector> sectorsInChildren;

        private void SetSectorsInChildren()
        {
            // Passing true also collects Sectors on inactive children.
            sectorsInChildren = new List<Sector>(GetComponentsInChildren<Sector>(true));
        }
        // needed because in Start when a container scene is updated in offline mode, it doies not correspond to Sectors, it directly refers to a single Sectors transform
        private void SetSectorsForThisScene()
        {
            // If no Sector was found under this object, or this is a scene container, fall back to
            // the object whose name matches the scene name.
            if (sectorsInChildren.Count == 0 || gameObject.name.Contains("SceneContainer"))
            {

                var container = GameObject.Find(gameObject.scene.name);
                // A scene with no object named like it keeps the current list, which may stay
                // empty.
                if (container == null)
                    return;
                sectorsInChildren = new List<Sector>(container.GetComponentsInChildren<Sector>(true));
            }
        }

    }
}
