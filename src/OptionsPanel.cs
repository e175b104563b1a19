/*
 * Switches tabs so that only the tab whose list index matches is active, starting with the first
 * tab at Start; an index outside the list hides every tab.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class OptionsPanel : MonoBehaviour
    {
        public List<GameObject> tabsContent;

        private void Start()
        {
            for (int i = 0; i < tabsContent.Count; i++)
            {
                tabsContent[i].SetActive(i == 0);   
            }
        }

        public void OnClickTab(int _tabIndex)
        {
            for (int i = 0; i < tabsContent.Count; i++)
            {
                tabsContent[i].SetActive(i == _tabIndex);
            }
        }
    }
}
