// Stand-in for UnityEngine.Localization.Components.LocalizeStringEvent: while enabled, passes its string reference's
// localized string to OnUpdateString whenever the string changes (locale, tables, reference, RefreshString).
using UnityEngine.Events;

namespace UnityEngine.Localization.Components
{
    public class LocalizeStringEvent : MonoBehaviour
    {
        [SerializeField]
        private LocalizedString m_StringReference = new LocalizedString();

        [SerializeField]
        private UnityEvent<string> m_UpdateString = new UnityEvent<string>();

        public LocalizedString StringReference
        {
            get => m_StringReference;
            set
            {
                bool listening = isActiveAndEnabled;
                if (listening)
                {
                    m_StringReference.StringChanged -= UpdateString;
                }
                m_StringReference = value;
                if (listening)
                {
                    m_StringReference.StringChanged += UpdateString;
                }
            }
        }

        public UnityEvent<string> OnUpdateString
        {
            get => m_UpdateString;
            set => m_UpdateString = value;
        }

        public void RefreshString() => m_StringReference?.RefreshString();

        public void SetTable(string tableReference) => m_StringReference.TableReference = tableReference;

        public void SetEntry(string entryName) => m_StringReference.TableEntryReference = entryName;

        protected virtual void UpdateString(string value) => m_UpdateString.Invoke(value);

        protected virtual void OnEnable()
        {
            if (m_StringReference != null)
            {
                m_StringReference.StringChanged += UpdateString;
            }
        }

        protected virtual void OnDisable()
        {
            if (m_StringReference != null)
            {
                m_StringReference.StringChanged -= UpdateString;
            }
        }
    }
}
