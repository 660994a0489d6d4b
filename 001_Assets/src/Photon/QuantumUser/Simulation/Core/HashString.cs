using System;
using System.Collections.Generic;

namespace Quantum
{
  /// <summary>A name and its deterministic hash: data refers to names (game modes, stages, characters, states) by the hash.</summary>
  [Serializable]
  public struct HashString : IEquatable<HashString>
  {
    public string Value;
    public int Hash;

    public HashString(string value)
    {
      Value = value;
      Hash = StringToHash(value);
    }

    public void GenerateHash()
    {
      Hash = StringToHash(Value);
    }

    public bool IsEmpty()
    {
      return string.IsNullOrEmpty(Value);
    }

    /// <summary>FNV-1a over the characters of the string; 0 for an empty string.</summary>
    public static int StringToHash(string value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return 0;
      }
      unchecked
      {
        uint hash = 2166136261;
        for (int i = 0; i < value.Length; i++)
        {
          hash = (hash ^ value[i]) * 16777619;
        }
        return (int)hash;
      }
    }

    /// <summary>The name of the entry of the list that has the hash; null if none has.</summary>
    public static string GetValueFromList(List<HashString> list, int hash)
    {
      foreach (HashString entry in list)
      {
        if (entry.Hash == hash)
        {
          return entry.Value;
        }
      }
      return null;
    }

    public static implicit operator int(HashString value) => value.Hash;

    public static implicit operator string(HashString value) => value.Value;

    public static bool operator ==(HashString a, HashString b) => a.Hash == b.Hash;

    public static bool operator !=(HashString a, HashString b) => a.Hash != b.Hash;

    public bool Equals(HashString other) => Hash == other.Hash;

    public override bool Equals(object obj) => obj is HashString other && Hash == other.Hash;

    public override int GetHashCode() => Hash;

    public override string ToString() => Value;
  }
}
