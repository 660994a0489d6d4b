// Stand-in for UnityEngine.EventSystems.EventSystem: the current event system, the selected object (with
// select/deselect handlers called) and what the pointer is over.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        private static readonly Dictionary<int, GameObject> pointerOver = new Dictionary<int, GameObject>();

        static EventSystem()
        {
            EngineHost.Resetting += () =>
            {
                systems.Clear();
                pointerOver.Clear();
            };
        }

        [SerializeField]
        private GameObject m_FirstSelected;

        private GameObject currentSelected;

        private bool selecting;

        /// <summary>The first enabled event system; setting it moves that one to the front.</summary>
        public static EventSystem current
        {
            get => systems.Count > 0 ? systems[0] : null;
            set
            {
                int index = systems.IndexOf(value);
                if (index > 0)
                {
                    systems.RemoveAt(index);
                    systems.Insert(0, value);
                }
            }
        }

        public GameObject firstSelectedGameObject
        {
            get => m_FirstSelected;
            set => m_FirstSelected = value;
        }

        public GameObject currentSelectedGameObject => currentSelected;

        public bool alreadySelecting => selecting;

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selecting)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            selecting = true;
            try
            {
                if (selected == currentSelected)
                {
                    return;
                }
                ExecuteEvents.Execute(currentSelected, pointer, ExecuteEvents.deselectHandler);
                currentSelected = selected;
                ExecuteEvents.Execute(currentSelected, pointer, ExecuteEvents.selectHandler);
            }
            finally
            {
                selecting = false;
            }
        }

        /// <summary>True while a pointer (any pointer for -1) was last entered on a live, active object and not exited.</summary>
        public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);

        public bool IsPointerOverGameObject(int pointerId)
        {
            foreach (KeyValuePair<int, GameObject> over in pointerOver)
            {
                if ((pointerId == -1 || over.Key == pointerId) && over.Value != null && over.Value.activeInHierarchy)
                {
                    return true;
                }
            }
            return false;
        }

        internal static void PointerEntered(int pointerId, GameObject target) => pointerOver[pointerId] = target;

        internal static void PointerExited(int pointerId, GameObject target)
        {
            if (pointerOver.TryGetValue(pointerId, out GameObject over) && over == target)
            {
                pointerOver.Remove(pointerId);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            systems.Add(this);
        }

        protected override void OnDisable()
        {
            systems.Remove(this);
            base.OnDisable();
        }

        /// <summary>Selects the first selected object on start, as the input module does when it activates.</summary>
        protected override void Start()
        {
            base.Start();
            if (currentSelected == null && m_FirstSelected != null)
            {
                SetSelectedGameObject(m_FirstSelected);
            }
        }

        /// <summary>Sends the update-selected event to the selected object each frame.</summary>
        protected virtual void Update()
        {
            if (current == this && currentSelected != null)
            {
                ExecuteEvents.Execute(currentSelected, new BaseEventData(this), ExecuteEvents.updateSelectedHandler);
            }
        }
    }
}
