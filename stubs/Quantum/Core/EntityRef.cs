// Stand-in for Quantum.EntityRef and Quantum.PlayerRef: handles of entities (index + version) and players.
using System;
using System.Runtime.InteropServices;

namespace Quantum
{
    [Serializable]
    [StructLayout(LayoutKind.Explicit)]
    public struct EntityRef : IEquatable<EntityRef>
    {
        public const int SIZE = 8;

        [FieldOffset(0)]
        public int Index;

        [FieldOffset(4)]
        public int Version;

        [FieldOffset(0)]
        public ulong Raw;

        public EntityRef(int index, int version)
        {
            Raw = 0;
            Index = index;
            Version = version;
        }

        public static EntityRef None => default;

        /// <summary>True for a handle that some frame created (versions start at 1); says nothing of whether it still exists.</summary>
        public bool IsValid => Version > 0;

        public static bool operator ==(EntityRef a, EntityRef b) => a.Raw == b.Raw;
        public static bool operator !=(EntityRef a, EntityRef b) => a.Raw != b.Raw;

        public bool Equals(EntityRef other) => Raw == other.Raw;
        public override bool Equals(object obj) => obj is EntityRef other && Raw == other.Raw;
        public override int GetHashCode() => Raw.GetHashCode();
        public override string ToString() => IsValid ? $"Entity {Index}:{Version}" : "None";
    }

    /// <summary>A player slot. The stored index is 1-based (0 is None); converted to int it is the 0-based player number.</summary>
    [Serializable]
    [StructLayout(LayoutKind.Explicit)]
    public struct PlayerRef : IEquatable<PlayerRef>
    {
        public const int SIZE = 4;
        public const int MAX_COUNT = 64;

        [FieldOffset(0)]
        public int _index;

        public static PlayerRef None => default;

        public bool IsValid => _index > 0;

        public static implicit operator int(PlayerRef player) => player._index - 1;

        public static implicit operator PlayerRef(int player) => new PlayerRef { _index = player + 1 };

        public static bool operator ==(PlayerRef a, PlayerRef b) => a._index == b._index;
        public static bool operator !=(PlayerRef a, PlayerRef b) => a._index != b._index;

        public bool Equals(PlayerRef other) => _index == other._index;
        public override bool Equals(object obj) => obj is PlayerRef other && _index == other._index;
        public override int GetHashCode() => _index;
        public override string ToString() => IsValid ? $"Player {_index - 1}" : "None";
    }
}
