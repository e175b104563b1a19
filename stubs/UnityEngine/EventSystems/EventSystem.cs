// Stand-in for UnityEngine.EventSystems.EventSystem (Unity's engine is not available here): the current event
// system and its selected object, sending Deselect and Select when the selection changes.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        [SerializeField] private GameObject m_FirstSelected;
        private GameObject currentSelected;
        private bool selectionGuard;

        /// <summary>The first enabled event system, as Unity's; setting it puts that one first.</summary>
        public static EventSystem current
        {
            get
            {
                systems.RemoveAll(s => !s);
                return systems.Count > 0 ? systems[0] : null;
            }
            set
            {
                int index = systems.IndexOf(value);
                if (index >= 0)
                {
                    systems.RemoveAt(index);
                    systems.Insert(0, value);
                }
            }
        }

        public GameObject firstSelectedGameObject
        {
            get { return m_FirstSelected; }
            set { m_FirstSelected = value; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return currentSelected; }
        }

        /// <summary>True while a selection change is being sent.</summary>
        public bool alreadySelecting
        {
            get { return selectionGuard; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!systems.Contains(this)) { systems.Add(this); }
        }

        protected override void OnDisable()
        {
            systems.Remove(this);
            base.OnDisable();
        }

        protected override void Start()
        {
            base.Start();
            if (m_FirstSelected != null && currentSelected == null)
            {
                SetSelectedGameObject(m_FirstSelected);
            }
        }

        public void SetSelectedGameObject(GameObject _selected)
        {
            SetSelectedGameObject(_selected, new BaseEventData(this));
        }

        /// <summary>Sends Deselect to the previous selection and Select to the new one; ignored while a change is being sent.</summary>
        public void SetSelectedGameObject(GameObject _selected, BaseEventData _pointer)
        {
            if (selectionGuard)
            {
                Debug.LogError("Attempting to select " + _selected + " while already selecting an object.");
                return;
            }
            selectionGuard = true;
            try
            {
                if (_selected == currentSelected)
                {
                    return;
                }
                ExecuteEvents.Execute(currentSelected, _pointer, ExecuteEvents.deselectHandler);
                currentSelected = _selected;
                ExecuteEvents.Execute(currentSelected, _pointer, ExecuteEvents.selectHandler);
            }
            finally
            {
                selectionGuard = false;
            }
        }
    }
}
