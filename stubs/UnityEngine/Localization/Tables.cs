// Stand-in for UnityEngine.Localization.Tables: references to a table collection and to an entry (by key name or
// key id), and string tables holding one locale's entries of a collection.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Localization.Tables
{
    [Serializable]
    public struct TableReference : IEquatable<TableReference>
    {
        public enum Type
        {
            Empty,
            Guid,
            Name,
        }

        [SerializeField]
        private string m_TableCollectionName;

        public Type ReferenceType => string.IsNullOrEmpty(m_TableCollectionName) ? Type.Empty : Type.Name;

        public string TableCollectionName => m_TableCollectionName;

        public static implicit operator TableReference(string tableCollectionName) => new TableReference { m_TableCollectionName = tableCollectionName };

        public bool Equals(TableReference other) => m_TableCollectionName == other.m_TableCollectionName;

        public override bool Equals(object obj) => obj is TableReference t && Equals(t);

        public override int GetHashCode() => m_TableCollectionName?.GetHashCode() ?? 0;

        public override string ToString() => "TableReference(" + m_TableCollectionName + ")";
    }

    [Serializable]
    public struct TableEntryReference : IEquatable<TableEntryReference>
    {
        public enum Type
        {
            Empty,
            Name,
            Id,
        }

        [SerializeField]
        private long m_KeyId;

        [SerializeField]
        private string m_Key;

        public Type ReferenceType => !string.IsNullOrEmpty(m_Key) ? Type.Name : m_KeyId != 0 ? Type.Id : Type.Empty;

        public string Key => m_Key;

        public long KeyId => m_KeyId;

        public static implicit operator TableEntryReference(string key) => new TableEntryReference { m_Key = key };

        public static implicit operator TableEntryReference(long keyId) => new TableEntryReference { m_KeyId = keyId };

        /// <summary>The key's name: the key itself, or the name that the collection's shared keys give the id.</summary>
        public string ResolveKeyName(string tableCollectionName) =>
            ReferenceType == Type.Id ? StringTable.SharedKeyName(tableCollectionName, m_KeyId) ?? m_KeyId.ToString(CultureInfo.InvariantCulture) : m_Key;

        public bool Equals(TableEntryReference other) => m_Key == other.m_Key && m_KeyId == other.m_KeyId;

        public override bool Equals(object obj) => obj is TableEntryReference t && Equals(t);

        public override int GetHashCode() => m_Key?.GetHashCode() ?? m_KeyId.GetHashCode();

        public override string ToString() => ReferenceType == Type.Id ? "TableEntryReference(" + m_KeyId + ")" : "TableEntryReference(" + m_Key + ")";
    }

    public class StringTableEntry
    {
        internal StringTableEntry(StringTable table, string key, long keyId, string value)
        {
            Table = table;
            Key = key;
            KeyId = keyId;
            Value = value;
        }

        public StringTable Table { get; }

        public string Key { get; }

        public long KeyId { get; }

        public string Value { get; set; }

        public string LocalizedValue => Value;

        public bool IsSmart { get; set; }

        /// <summary>The value, formatted with the arguments (String.Format, in the table's locale) when there are any.</summary>
        public string GetLocalizedString(params object[] args) => GetLocalizedString(null, args);

        public string GetLocalizedString(IFormatProvider formatProvider, IList<object> args)
        {
            if (Value == null || args == null || args.Count == 0)
            {
                return Value;
            }
            try
            {
                return string.Format(formatProvider ?? Table?.Culture ?? CultureInfo.InvariantCulture, Value, new List<object>(args).ToArray());
            }
            catch (FormatException e)
            {
                Debug.LogError("Error formatting localized string '" + Key + "': " + e.Message);
                return Value;
            }
        }
    }

    /// <summary>One locale's strings of a table collection.</summary>
    public class StringTable : ScriptableObject
    {
        private static readonly Dictionary<string, Dictionary<string, long>> sharedKeys = new Dictionary<string, Dictionary<string, long>>();

        private readonly Dictionary<string, StringTableEntry> entries = new Dictionary<string, StringTableEntry>();

        public LocaleIdentifier LocaleIdentifier { get; set; }

        public string TableCollectionName { get; set; }

        public IReadOnlyCollection<StringTableEntry> Values => entries.Values;

        internal CultureInfo Culture => LocaleIdentifier.CultureInfo;

        public StringTableEntry AddEntry(string key, string localized)
        {
            long id = SharedKeyId(TableCollectionName, key);
            if (entries.TryGetValue(key, out StringTableEntry entry))
            {
                entry.Value = localized;
                return entry;
            }
            entry = new StringTableEntry(this, key, id, localized);
            entries[key] = entry;
            return entry;
        }

        public bool RemoveEntry(string key) => entries.Remove(key);

        public StringTableEntry GetEntry(string key) => key != null && entries.TryGetValue(key, out StringTableEntry entry) ? entry : null;

        public StringTableEntry GetEntry(long keyId)
        {
            string key = SharedKeyName(TableCollectionName, keyId);
            return key == null ? null : GetEntry(key);
        }

        public StringTableEntry GetEntryFromReference(TableEntryReference entryReference) =>
            entryReference.ReferenceType == TableEntryReference.Type.Id ? GetEntry(entryReference.KeyId) : GetEntry(entryReference.Key);

        public override string ToString() => TableCollectionName + "(" + LocaleIdentifier.Code + ")";

        /// <summary>The collection-wide id of a key (the same in every locale's table), given on first use.</summary>
        internal static long SharedKeyId(string collection, string key)
        {
            if (!sharedKeys.TryGetValue(collection ?? "", out Dictionary<string, long> keys))
            {
                keys = new Dictionary<string, long>();
                sharedKeys[collection ?? ""] = keys;
            }
            if (!keys.TryGetValue(key, out long id))
            {
                id = keys.Count + 1;
                keys[key] = id;
            }
            return id;
        }

        internal static string SharedKeyName(string collection, long id)
        {
            if (sharedKeys.TryGetValue(collection ?? "", out Dictionary<string, long> keys))
            {
                foreach (KeyValuePair<string, long> pair in keys)
                {
                    if (pair.Value == id)
                    {
                        return pair.Key;
                    }
                }
            }
            return null;
        }

        internal static void ForgetSharedKeys() => sharedKeys.Clear();
    }
}
