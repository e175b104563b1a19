/*
 * Edits a logistic entity's supply groups, demand groups and priority. Opening the window fills
 * two group selectors and connects their selection events to the entity. Every change refreshes
 * the two group lists and raises logisticEntityChangedEvent. InitLogisticSelector must run first,
 * because all other methods use the stored entity.
 */
using TMPro;
using UnityEngine;

namespace SpaceCraft
{
    public class LogisticSelector : MonoBehaviour
    {
        public GroupSelector groupSelectorDemand;
        public GroupSelector groupSelectorSupply;
        public GroupList groupListSupply;
        public GroupList groupListDemand;
        public GameObject windowLogistic;
        public GameObject clearDemandIcon;
        public GameObject clearSupplyIcon;
        public GameObject openIcon;
        public TextMeshProUGUI priority;

        private LogisticEntity logisticEntity;
        /// <summary>
        /// Raised after every change to supply or demand groups. It is called directly, so a
        /// handler must be attached first. Priority changes do not raise it.
        /// </summary>
        public LogisticEntityChangedEvent logisticEntityChangedEvent;

        public void InitLogisticSelector(LogisticEntity _logisticEntity)
        {
            logisticEntity = _logisticEntity;
            priority.text = _logisticEntity.GetPriority().ToString();
            clearDemandIcon.AddComponent<EventHoverIncrease>().SetHoverGroupEvent();
            clearSupplyIcon.AddComponent<EventHoverIncrease>().SetHoverGroupEvent();
            openIcon.AddComponent<EventHoverIncrease>().SetHoverGroupEvent();
        }

        public void OnOpenLogisticSelector()
        {
            SetSupplyDemandGroups();
            windowLogistic.SetActive(true);
        }

        public void OnCloseLogisticSelector()
        {
            windowLogistic.SetActive(false);
        }

        private void SetSupplyDemandGroups()
        {
            // Both selectors list only unlocked groups, with logistic filtering applied.
            groupSelectorSupply.PopulateWithAllItems(true, true);
            // Setting the event to null before subscribing leaves exactly one handler, even when
            // the window is reopened many times.
            groupSelectorSupply.groupSelectedEvent = null;
            groupSelectorSupply.groupSelectedEvent += OnGroupSupplySelected;
            groupSelectorDemand.PopulateWithAllItems(true, true);
            groupSelectorDemand.groupSelectedEvent = null;
            groupSelectorDemand.groupSelectedEvent += OnGroupDemandSelected;
            SetListsDisplay();
        }

        private void SetListsDisplay()
        {
            // Both lists are rebuilt from the entity on every refresh, so they always match its
            // current groups.
            groupListSupply.ClearGrid();
            groupListDemand.ClearGrid();
            if (logisticEntity.HasDemandGroups())
            {
                foreach (Group group in logisticEntity.GetDemandGroups())
                {
                    groupListDemand.AddGroup(group);
                }
            }
            if(logisticEntity.HasSupplyGroups())
            {
                foreach (Group group in logisticEntity.GetSupplyGroups())
                {
                    groupListSupply.AddGroup(group);
                }
            }
        }

        private void OnGroupSupplySelected(Group _group)
        {
            logisticEntity.AddSupplyGroup(_group);
            ResetListAndInvokeEvent();
        }

        private void OnGroupDemandSelected(Group _group)
        {
            logisticEntity.AddDemandGroup(_group);
            ResetListAndInvokeEvent();
        }

        public void OnClearDemand()
        {
            logisticEntity.ClearDemandGroups();
            ResetListAndInvokeEvent();
        }

        public void OnClearSupply()
        {
            logisticEntity.ClearSupplyGroups();
            ResetListAndInvokeEvent();
        }

        private void ResetListAndInvokeEvent()
        {
            SetListsDisplay();
            logisticEntityChangedEvent(logisticEntity);
        }

        public void OnChangePriority(int _toAdd)
        {
            // The priority is kept between -1 and 5. For example, from 5 a change of +1 is
            // refused, while from 0 a change of -1 gives -1.
            if (logisticEntity.GetPriority() + _toAdd < -1)
            {
                return;
            }
            if (logisticEntity.GetPriority() + _toAdd > 5)
            {
                return;
            }
            logisticEntity.SetPriority(logisticEntity.GetPriority() + _toAdd);
            priority.text = logisticEntity.GetPriority().ToString();
        }
    }
}
