// Stand-in for Photon's serialization as the in-process server needs it: values are copied on their way through the server, as if sent.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    internal static class PhotonValues
    {
        /// <summary>A copy of the value as the receiver would deserialize it: enums become their underlying number,
        /// arrays and hashtables are copied; strings and numbers are immutable and pass as they are.</summary>
        public static object Copy(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case Enum e:
                    return Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType()));
                case Hashtable table:
                    Hashtable tableCopy = new Hashtable(table.Count);
                    foreach (KeyValuePair<object, object> pair in (Dictionary<object, object>)table)
                    {
                        tableCopy[Copy(pair.Key)] = Copy(pair.Value);
                    }
                    return tableCopy;
                case Array array:
                    Type elementType = array.GetType().GetElementType();
                    if (elementType.IsEnum)
                    {
                        elementType = Enum.GetUnderlyingType(elementType);
                    }
                    Array arrayCopy = Array.CreateInstance(elementType, array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(Copy(array.GetValue(i)), i);
                    }
                    return arrayCopy;
                default:
                    return value;
            }
        }

        public static Hashtable CopyTable(Hashtable table) => table == null ? null : (Hashtable)Copy(table);

        /// <summary>Custom properties have string keys; other keys are dropped (as Photon's StripToStringKeys does).</summary>
        public static Hashtable StripToStringKeys(Hashtable original)
        {
            if (original == null)
            {
                return null;
            }
            Hashtable target = new Hashtable();
            foreach (KeyValuePair<object, object> pair in (Dictionary<object, object>)original)
            {
                if (pair.Key is string)
                {
                    target[pair.Key] = pair.Value;
                }
            }
            return target;
        }

        /// <summary>Merges the string keys of the source into the target; a null value removes its key.</summary>
        public static void MergeStringKeys(Hashtable target, Hashtable source)
        {
            if (source == null)
            {
                return;
            }
            foreach (KeyValuePair<object, object> pair in (Dictionary<object, object>)source)
            {
                if (pair.Key is string)
                {
                    if (pair.Value == null)
                    {
                        target.Remove(pair.Key);
                    }
                    else
                    {
                        target[pair.Key] = pair.Value;
                    }
                }
            }
        }

        public static bool SameValue(object a, object b)
        {
            if (a is Array left && b is Array right)
            {
                if (left.Length != right.Length)
                {
                    return false;
                }
                for (int i = 0; i < left.Length; i++)
                {
                    if (!SameValue(left.GetValue(i), right.GetValue(i)))
                    {
                        return false;
                    }
                }
                return true;
            }
            return Equals(a, b);
        }
    }
}
