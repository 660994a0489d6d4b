// Stand-in for UnityEngine.Localization.Settings: the locales (English to begin with), the selected locale and its
// change event, and the string database answering from the tables the host registers (RegisterStringTable);
// without an entry the key itself is returned.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Localization.Tables;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.Localization.Settings
{
    public interface ILocalesProvider
    {
        List<Locale> Locales { get; }

        Locale GetLocale(LocaleIdentifier id);

        void AddLocale(Locale locale);

        bool RemoveLocale(Locale locale);
    }

    public class LocalesProvider : ILocalesProvider
    {
        public List<Locale> Locales { get; } = new List<Locale>();

        public Locale GetLocale(LocaleIdentifier id) => Locales.FirstOrDefault(l => l.Identifier == id);

        public void AddLocale(Locale locale)
        {
            if (!Locales.Contains(locale))
            {
                Locales.Add(locale);
            }
        }

        public bool RemoveLocale(Locale locale) => Locales.Remove(locale);
    }

    public class LocalizedStringDatabase
    {
        private readonly Dictionary<(string table, string locale), StringTable> tables = new Dictionary<(string, string), StringTable>();

        public TableReference DefaultTable { get; set; }

        public string GetLocalizedString(TableEntryReference tableEntryReference, params object[] arguments) =>
            GetLocalizedString(DefaultTable, tableEntryReference, arguments, null);

        public string GetLocalizedString(TableReference tableReference, TableEntryReference tableEntryReference, params object[] arguments) =>
            GetLocalizedString(tableReference, tableEntryReference, arguments, null);

        public string GetLocalizedString(TableReference tableReference, TableEntryReference tableEntryReference, IList<object> arguments, Locale locale = null)
        {
            locale = locale ?? LocalizationSettings.SelectedLocale;
            StringTable table = GetTable(tableReference, locale);
            StringTableEntry entry = table?.GetEntryFromReference(tableEntryReference);
            if (entry == null)
            {
                return tableEntryReference.ResolveKeyName(tableReference.TableCollectionName);
            }
            return entry.GetLocalizedString(locale?.Formatter, arguments);
        }

        public AsyncOperationHandle<string> GetLocalizedStringAsync(TableReference tableReference, TableEntryReference tableEntryReference, params object[] arguments) =>
            LocalizationSettings.Completed(GetLocalizedString(tableReference, tableEntryReference, arguments));

        /// <summary>The table of the collection for the locale (the selected one by default); null when none was registered.</summary>
        public StringTable GetTable(TableReference tableReference, Locale locale = null)
        {
            locale = locale ?? LocalizationSettings.SelectedLocale;
            string name = tableReference.ReferenceType == TableReference.Type.Empty ? DefaultTable.TableCollectionName : tableReference.TableCollectionName;
            return locale != null && name != null && tables.TryGetValue((name, locale.Identifier.Code.ToLowerInvariant()), out StringTable table) ? table : null;
        }

        public AsyncOperationHandle<StringTable> GetTableAsync(TableReference tableReference, Locale locale = null) =>
            LocalizationSettings.Completed(GetTable(tableReference, locale));

        internal StringTable GetOrCreateTable(string tableName, Locale locale)
        {
            (string, string) key = (tableName, locale.Identifier.Code.ToLowerInvariant());
            if (!tables.TryGetValue(key, out StringTable table))
            {
                table = ScriptableObject.CreateInstance<StringTable>();
                table.TableCollectionName = tableName;
                table.LocaleIdentifier = locale.Identifier;
                table.name = tableName + "_" + locale.Identifier.Code;
                tables[key] = table;
            }
            return table;
        }
    }

    public class LocalizationSettings : ScriptableObject
    {
        private static LocalizationSettings instance;
        private static LocalesProvider locales;
        private static LocalizedStringDatabase database;
        private static Locale selected;
        private static Action<Locale> selectedLocaleChanged;

        static LocalizationSettings()
        {
            EngineHost.Resetting += Reset;
            Reset();
        }

        public static LocalizationSettings Instance => instance ?? (instance = CreateInstance<LocalizationSettings>());

        public static ILocalesProvider AvailableLocales => locales;

        public static LocalizedStringDatabase StringDatabase => database;

        public static Locale ProjectLocale => locales.Locales.FirstOrDefault();

        public static Locale SelectedLocale
        {
            get => selected;
            set
            {
                if (selected == value)
                {
                    return;
                }
                selected = value;
                selectedLocaleChanged?.Invoke(value);
                LocalizedString.RefreshAll();
            }
        }

        public static AsyncOperationHandle<Locale> SelectedLocaleAsync => Completed(selected);

        public static event Action<Locale> SelectedLocaleChanged
        {
            add => selectedLocaleChanged += value;
            remove => selectedLocaleChanged -= value;
        }

        /// <summary>Done from the start: the tables are whatever the host registered.</summary>
        public static AsyncOperationHandle<LocalizationSettings> InitializationOperation => Completed(Instance);

        /// <summary>Host side: adds (or extends) the string table of a collection for a locale, adding the locale to the
        /// available ones if it is new. Listening LocalizedStrings are refreshed.</summary>
        public static StringTable RegisterStringTable(string localeCode, string tableName, IEnumerable<KeyValuePair<string, string>> entries)
        {
            Locale locale = locales.GetLocale(localeCode);
            if (locale == null)
            {
                locale = Locale.CreateLocale(localeCode);
                locales.AddLocale(locale);
            }
            StringTable table = database.GetOrCreateTable(tableName, locale);
            foreach (KeyValuePair<string, string> entry in entries)
            {
                table.AddEntry(entry.Key, entry.Value);
            }
            LocalizedString.RefreshAll();
            return table;
        }

        internal static AsyncOperationHandle<T> Completed<T>(T result)
        {
            ResourceOperation op = new ResourceOperation(typeof(T).Name, () => result);
            op.Run();
            return new AsyncOperationHandle<T>(op);
        }

        private static void Reset()
        {
            locales = new LocalesProvider();
            locales.AddLocale(Locale.CreateLocale("en"));
            database = new LocalizedStringDatabase();
            selected = locales.Locales[0];
            selectedLocaleChanged = null;
            StringTable.ForgetSharedKeys();
        }
    }
}
