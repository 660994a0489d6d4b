// Stand-in for ExitGames.Client.Photon.Hashtable: a Dictionary<object, object> that answers null for a missing key and enumerates DictionaryEntry.
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public Hashtable()
        {
        }

        public Hashtable(int capacity) : base(capacity)
        {
        }

        /// <summary>The value of the key, or null if the key is not there (no exception, unlike Dictionary).</summary>
        public new object this[object key]
        {
            get
            {
                TryGetValue(key, out object value);
                return value;
            }
            set { base[key] = value; }
        }

        public new DictionaryEntryEnumerator GetEnumerator()
        {
            return new DictionaryEntryEnumerator(base.GetEnumerator());
        }

        public object Clone()
        {
            return new Hashtable(Count).MergeFrom(this);
        }

        internal Hashtable MergeFrom(IDictionary<object, object> other)
        {
            if (other != null)
            {
                foreach (KeyValuePair<object, object> pair in other)
                {
                    base[pair.Key] = pair.Value;
                }
            }
            return this;
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder("{");
            foreach (KeyValuePair<object, object> pair in (Dictionary<object, object>)this)
            {
                if (text.Length > 1)
                {
                    text.Append(", ");
                }
                text.Append('(').Append(pair.Key?.GetType().Name).Append(')').Append(pair.Key).Append('=')
                    .Append('(').Append(pair.Value?.GetType().Name).Append(')').Append(pair.Value);
            }
            return text.Append('}').ToString();
        }
    }

    public struct DictionaryEntryEnumerator : IEnumerator<DictionaryEntry>
    {
        private Dictionary<object, object>.Enumerator inner;

        public DictionaryEntryEnumerator(Dictionary<object, object>.Enumerator inner)
        {
            this.inner = inner;
        }

        public DictionaryEntry Current => new DictionaryEntry(inner.Current.Key, inner.Current.Value);

        object IEnumerator.Current => Current;

        public object Key => inner.Current.Key;

        public object Value => inner.Current.Value;

        public bool MoveNext() => inner.MoveNext();

        public void Reset() => ((IEnumerator)inner).Reset();

        public void Dispose() => inner.Dispose();
    }
}
