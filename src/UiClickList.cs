/*
 * Fills a grid with one clickable text item per string, each cloned from a hidden template, and
 * passes the clicked item's position in the list to the callback. Each new call clears the grid
 * and replaces the callback.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SpaceCraft
{
    public class UiClickList : MonoBehaviour
    {
        public GameObject grid;
        public GameObject itemTemplate;

        private System.Action<int> callback;

        public void SetValues(List<string> _stringsValues, System.Action<int> _callback)
        {
            ClearList();
            callback = _callback;
            foreach (string val in _stringsValues)
            {
                GameObject gObject = Instantiate(itemTemplate);
                gObject.transform.SetParent(grid.transform);
                gObject.SetActive(true);
                gObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                gObject.GetComponentInChildren<TextMeshProUGUI>().text = val;
                // The index comes from IndexOf, so when two strings are equal, both items report
                // the index of the first one.
                EventsHelpers.AddTriggerEvent(gObject, EventTriggerType.PointerClick, OnItemClicked, null, null, _stringsValues.IndexOf(val));
                gObject.AddComponent<EventFixScrollRect>();
            }
        }

        public void ClearList()
        {
            // The template itself stays hidden, and each clone is activated on its own.
            itemTemplate.SetActive(false);
            GameObjects.DestroyAllChildren(grid);
        }

        private void OnItemClicked(EventTriggerCallbackData _eventTriggerCallbackData)
        {
            int index = _eventTriggerCallbackData.intValue;
            callback(index);
        }
    }
}
