// Stand-in for TMPro.TMP_Dropdown: a list of options with the chosen index (kept within the options), shown in the
// caption; onValueChanged when the value changes. Shown (a click), it holds its list as TMP makes it: a child "Dropdown
// List" with a Toggle "Item i: <option>" an option, whose click chooses that option and hides the list.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    [RequireComponent(typeof(RectTransform))]
    public class TMP_Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField]
            private string m_Text;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text
            {
                get => m_Text;
                set => m_Text = value;
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField]
        private TMP_Text m_CaptionText;

        [SerializeField]
        private int m_Value;

        [SerializeField]
        private List<OptionData> m_Options = new List<OptionData>();

        [SerializeField]
        private DropdownEvent m_OnValueChanged = new DropdownEvent();

        private GameObject list;

        public TMP_Text captionText
        {
            get => m_CaptionText;
            set
            {
                m_CaptionText = value;
                RefreshShownValue();
            }
        }

        public List<OptionData> options
        {
            get => m_Options;
            set
            {
                m_Options = value ?? new List<OptionData>();
                RefreshShownValue();
            }
        }

        public DropdownEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        public int value
        {
            get => m_Value;
            set => SetValue(value, true);
        }

        public bool IsExpanded => list != null;

        public void SetValueWithoutNotify(int input) => SetValue(input, false);

        private void SetValue(int input, bool sendCallback)
        {
            int newValue = Mathf.Clamp(input, 0, Math.Max(0, m_Options.Count - 1));
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            RefreshShownValue();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public void RefreshShownValue()
        {
            if (m_CaptionText != null)
            {
                m_CaptionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "";
            }
        }

        public void AddOptions(List<OptionData> newOptions)
        {
            m_Options.AddRange(newOptions);
            RefreshShownValue();
        }

        public void AddOptions(List<string> newOptions)
        {
            foreach (string option in newOptions)
            {
                m_Options.Add(new OptionData(option));
            }
            RefreshShownValue();
        }

        /// <summary>Empties the list; the value goes back to 0 without an event, as in TMP.</summary>
        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        public void Show()
        {
            if (!IsActive() || !IsInteractable() || list != null)
            {
                return;
            }
            list = new GameObject("Dropdown List", typeof(RectTransform));
            list.transform.SetParent(transform, false);
            for (int i = 0; i < m_Options.Count; i++)
            {
                int index = i;
                Toggle item = new GameObject("Item " + i + ": " + m_Options[i].text, typeof(RectTransform)).AddComponent<Toggle>();
                item.transform.SetParent(list.transform, false);
                item.SetIsOnWithoutNotify(i == m_Value);
                item.onValueChanged.AddListener(_ =>
                {
                    value = index;
                    Hide();
                });
            }
        }

        /// <summary>Removes the list (at the frame's end, out of sight at once).</summary>
        public void Hide()
        {
            if (list != null)
            {
                list.SetActive(false);
                Destroy(list);
                list = null;
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData) => Show();

        public virtual void OnSubmit(BaseEventData eventData) => Show();

        public virtual void OnCancel(BaseEventData eventData) => Hide();
    }
}
