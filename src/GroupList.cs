/*
 * Fills a grid with group tiles created from a prefab, and each tile gets a hover handler that
 * shows that group's info panel. AddGroups can put a "more" image in place of one tile at the
 * showMoreAt index. A RectMask2D clips the list until the pointer enters it: entering disables the
 * clipping, and leaving enables it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class GroupList : MonoBehaviour
    {
        public GameObject grid;

        public GameObject groupDisplayerGameObject;

        public GameObject imageMore;

        /// <summary>
        /// Index at which a "more" image replaces a tile. Zero or a negative value disables this.
        /// </summary>
        public int showMoreAt;

        private void Start()
        {
            imageMore.SetActive(false);
            GetComponentInChildren<RectMask2D>().enabled = true;
            EventsHelpers.AddTriggerEvent(base.gameObject, EventTriggerType.PointerEnter, OnGroupListHovered);
            EventsHelpers.AddTriggerEvent(base.gameObject, EventTriggerType.PointerExit, OnGroupListHoveredOut);
        }

        /// <summary>
        /// Hides the template "more" image as well as removing every tile in the grid.
        /// </summary>
        public void ClearGrid()
        {
            imageMore.SetActive(false);
            GameObjects.DestroyAllChildren(grid, goActive: false);
        }

        /// <summary>
        /// A null switches argument becomes a default switches object, so the hover panel then
        /// shows only the blocks that don't depend on switches. The scale is set back to 1 after
        /// parenting to the grid.
        /// </summary>
        public GameObject AddGroup(Group _group, GroupInfosDisplayerBlocksSwitches _infosDisplayerGroup = null)
        {
            if (_infosDisplayerGroup == null)
            {
                _infosDisplayerGroup = new GroupInfosDisplayerBlocksSwitches();
            }
            GameObject gameObject = UnityEngine.Object.Instantiate(groupDisplayerGameObject, grid.transform);
            gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            gameObject.GetComponent<GroupDisplayer>().SetGroupAndUpdateDisplay(_group, _greyed: false, _showName: false);
            gameObject.AddComponent<EventHoverShowGroup>().SetHoverGroupEvent(_group, _infosDisplayerGroup);
            return gameObject;
        }

        /// <summary>
        /// At index showMoreAt, the group there is skipped and a copy of imageMore is added
        /// instead, while later groups still get tiles. For example, showMoreAt 3 with 5 groups
        /// yields tiles 0, 1 and 2, then the image, then tile 4.
        /// </summary>
        public void AddGroups(List<Group> _groups)
        {
            for (int i = 0; i < _groups.Count; i++)
            {
                Group _group = _groups[i];
                if (showMoreAt > 0 && i == showMoreAt)
                {
                    imageMore.SetActive(true);
                    GameObject obj = UnityEngine.Object.Instantiate(imageMore, grid.transform);
                    obj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    AddGroup(_group);
                }
            }
        }

        private void OnGroupListHovered(EventTriggerCallbackData eventTriggerCallbackData = null)
        {
            GetComponentInChildren<RectMask2D>().enabled = false;
        }

        private void OnGroupListHoveredOut(EventTriggerCallbackData eventTriggerCallbackData = null)
        {
            GetComponentInChildren<RectMask2D>().enabled = true;
        }
    }
}
