// Stand-in for TMPro.TMP_InputField: text limited to characterLimit, focus by selection or ActivateInputField, and the
// edit events (onValueChanged on each change, onSubmit and onEndEdit when a focused field is submitted or loses focus).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable, ISubmitHandler, IPointerClickHandler
    {
        public enum ContentType
        {
            Standard,
            Autocorrected,
            IntegerNumber,
            DecimalNumber,
            Alphanumeric,
            Name,
            EmailAddress,
            Password,
            Pin,
            Custom
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SelectionEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        protected TMP_Text m_TextComponent;

        [SerializeField]
        private ContentType m_ContentType;

        [SerializeField]
        private int m_CharacterLimit;

        [SerializeField]
        protected string m_Text = "";

        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        [SerializeField]
        private SubmitEvent m_OnSubmit = new SubmitEvent();

        [SerializeField]
        private SelectionEvent m_OnSelect = new SelectionEvent();

        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        private bool focused;

        public TMP_Text textComponent
        {
            get => m_TextComponent;
            set => m_TextComponent = value;
        }

        public ContentType contentType
        {
            get => m_ContentType;
            set => m_ContentType = value;
        }

        public int characterLimit
        {
            get => m_CharacterLimit;
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                SetText(m_Text, true);
            }
        }

        public string text
        {
            get => m_Text;
            set => SetText(value, true);
        }

        public bool isFocused => focused;

        public int caretPosition { get; set; }

        public SubmitEvent onEndEdit
        {
            get => m_OnEndEdit;
            set => m_OnEndEdit = value;
        }

        public SubmitEvent onSubmit
        {
            get => m_OnSubmit;
            set => m_OnSubmit = value;
        }

        public SelectionEvent onSelect
        {
            get => m_OnSelect;
            set => m_OnSelect = value;
        }

        public OnChangeEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        public void SetTextWithoutNotify(string input) => SetText(input, false);

        /// <summary>Keeps the text (cut to the character limit), shows it on the text component (masked for passwords) and
        /// raises onValueChanged when it changed.</summary>
        protected virtual void SetText(string value, bool sendCallback)
        {
            value ??= "";
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit)
            {
                value = value.Substring(0, m_CharacterLimit);
            }
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_ContentType == ContentType.Password || m_ContentType == ContentType.Pin ? new string('*', value.Length) : value;
            }
            if (m_Text == value)
            {
                return;
            }
            m_Text = value;
            caretPosition = Math.Min(caretPosition, value.Length);
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(value);
            }
        }

        public void ActivateInputField()
        {
            if (focused || !IsActive() || !IsInteractable())
            {
                return;
            }
            focused = true;
            caretPosition = m_Text.Length;
        }

        public void DeactivateInputField(bool clearSelection = false)
        {
            if (!focused)
            {
                return;
            }
            focused = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        /// <summary>Lets go of the text selection, which ends the edit.</summary>
        public void ReleaseSelection() => DeactivateInputField();

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            m_OnSelect.Invoke(m_Text);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                ActivateInputField();
            }
        }

        /// <summary>Submitting a focused field is pressing Enter in it: onSubmit, then it ends editing; an unfocused one gets focus.</summary>
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            if (!focused)
            {
                ActivateInputField();
                return;
            }
            m_OnSubmit.Invoke(m_Text);
            DeactivateInputField();
        }

        protected override void OnDisable()
        {
            focused = false;
            base.OnDisable();
        }
    }
}
