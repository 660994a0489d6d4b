// Stand-in for UnityEngine.Localization's LocalizedString, Locale and LocaleIdentifier: a string reference resolved
// against the selected locale's tables (LocalizationSettings); StringChanged is raised when a handler subscribes,
// on RefreshString, when the reference changes and when the locale or the tables change.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.Localization
{
    [Serializable]
    public struct LocaleIdentifier : IEquatable<LocaleIdentifier>
    {
        [SerializeField]
        private string m_Code;

        public LocaleIdentifier(string code)
        {
            m_Code = code ?? "";
        }

        public LocaleIdentifier(CultureInfo culture) : this(culture?.Name)
        {
        }

        public string Code => m_Code ?? "";

        public CultureInfo CultureInfo
        {
            get
            {
                try
                {
                    return string.IsNullOrEmpty(m_Code) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(m_Code);
                }
                catch (CultureNotFoundException)
                {
                    return CultureInfo.InvariantCulture;
                }
            }
        }

        public static implicit operator LocaleIdentifier(string code) => new LocaleIdentifier(code);

        public static implicit operator LocaleIdentifier(CultureInfo culture) => new LocaleIdentifier(culture);

        public static bool operator ==(LocaleIdentifier a, LocaleIdentifier b) => a.Equals(b);

        public static bool operator !=(LocaleIdentifier a, LocaleIdentifier b) => !a.Equals(b);

        public bool Equals(LocaleIdentifier other) => string.Equals(Code, other.Code, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => obj is LocaleIdentifier l && Equals(l);

        public override int GetHashCode() => Code.ToLowerInvariant().GetHashCode();

        public override string ToString() => CultureInfo.EnglishName + "(" + Code + ")";
    }

    public class Locale : ScriptableObject
    {
        public LocaleIdentifier Identifier { get; set; }

        public string LocaleName
        {
            get => name;
            set => name = value;
        }

        public IFormatProvider Formatter => Identifier.CultureInfo;

        public static Locale CreateLocale(string code) => CreateLocale(new LocaleIdentifier(code));

        public static Locale CreateLocale(LocaleIdentifier identifier)
        {
            Locale locale = CreateInstance<Locale>();
            locale.Identifier = identifier;
            locale.name = identifier.ToString();
            return locale;
        }

        public override string ToString() => LocaleName;
    }

    [Serializable]
    public abstract class LocalizedReference
    {
        [SerializeField]
        private TableReference m_TableReference;

        [SerializeField]
        private TableEntryReference m_TableEntryReference;

        public TableReference TableReference
        {
            get => m_TableReference;
            set
            {
                m_TableReference = value;
                ReferenceChanged();
            }
        }

        public TableEntryReference TableEntryReference
        {
            get => m_TableEntryReference;
            set
            {
                m_TableEntryReference = value;
                ReferenceChanged();
            }
        }

        public Locale LocaleOverride { get; set; }

        public bool WaitForCompletion { get; set; }

        public bool IsEmpty => m_TableReference.ReferenceType == TableReference.Type.Empty || m_TableEntryReference.ReferenceType == TableEntryReference.Type.Empty;

        public void SetReference(TableReference table, TableEntryReference entry)
        {
            m_TableReference = table;
            m_TableEntryReference = entry;
            ReferenceChanged();
        }

        protected virtual void ReferenceChanged()
        {
        }

        public override string ToString() => "[" + m_TableReference.TableCollectionName + "]" + m_TableEntryReference.ResolveKeyName(m_TableReference.TableCollectionName);
    }

    [Serializable]
    public class LocalizedString : LocalizedReference
    {
        public delegate void ChangeHandler(string value);

        private static readonly HashSet<LocalizedString> listened = new HashSet<LocalizedString>();

        [NonSerialized]
        private ChangeHandler changeHandlers;

        [NonSerialized]
        private IList<object> arguments;

        static LocalizedString()
        {
            EngineHost.Resetting += listened.Clear;
        }

        public LocalizedString()
        {
        }

        public LocalizedString(TableReference tableReference, TableEntryReference entryReference)
        {
            SetReference(tableReference, entryReference);
        }

        /// <summary>Arguments that GetLocalizedString and StringChanged format the string with.</summary>
        public IList<object> Arguments
        {
            get => arguments;
            set => arguments = value;
        }

        public bool HasChangeHandler => changeHandlers != null;

        /// <summary>Raised with the string when a handler subscribes (to that handler), on RefreshString and when the
        /// locale, the tables or the reference change.</summary>
        public event ChangeHandler StringChanged
        {
            add
            {
                changeHandlers += value;
                listened.Add(this);
                value(GetLocalizedString());
            }
            remove
            {
                changeHandlers -= value;
                if (changeHandlers == null)
                {
                    listened.Remove(this);
                }
            }
        }

        public string GetLocalizedString() => GetLocalizedString(arguments);

        public string GetLocalizedString(params object[] args) => GetLocalizedString((IList<object>)args);

        public string GetLocalizedString(IList<object> args)
        {
            if (IsEmpty)
            {
                return string.Empty;
            }
            return LocalizationSettings.StringDatabase.GetLocalizedString(TableReference, TableEntryReference, args, LocaleOverride);
        }

        public AsyncOperationHandle<string> GetLocalizedStringAsync() => LocalizationSettings.Completed(GetLocalizedString());

        public AsyncOperationHandle<string> GetLocalizedStringAsync(params object[] args) => LocalizationSettings.Completed(GetLocalizedString(args));

        /// <summary>Raises StringChanged with the current string; false when nobody listens.</summary>
        public bool RefreshString()
        {
            ChangeHandler handlers = changeHandlers;
            if (handlers == null)
            {
                return false;
            }
            handlers(GetLocalizedString());
            return true;
        }

        protected override void ReferenceChanged() => RefreshString();

        internal static void RefreshAll()
        {
            foreach (LocalizedString s in new List<LocalizedString>(listened))
            {
                s.RefreshString();
            }
        }
    }
}
