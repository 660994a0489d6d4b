// Stand-in for Photon.Deterministic's session side: the session config, game modes, input flags, commands and the
// bit stream they serialize through, and the session that a game runs.
using System;
using System.Collections.Generic;
using System.IO;

namespace Photon.Deterministic
{
    public enum DeterministicGameMode
    {
        Local = 0,
        Multiplayer = 1,
        Replay = 2,
        Spectating = 3
    }

    [Flags]
    public enum DeterministicInputFlags : byte
    {
        None = 0,
        Repeatable = 1 << 0,
        PlayerNotPresent = 1 << 1,
        ReplacedByServer = 1 << 2
    }

    [Serializable]
    public class DeterministicSessionConfig
    {
        public int PlayerCount = 2;
        public int UpdateFPS = 60;
        public int InputDelayMin;
        public int InputDelayMax = 60;
        public int InputDelayPingStart = 100;
        public int InputRedundancy = 3;
        public int InputFixedSize;
        public int ChecksumInterval = 60;
        public bool ChecksumCrossPlatformDeterminism;
        public bool LockstepSimulation;
        public int RollbackWindow = 60;
        public int TimeCorrectionRate = 4;

        public DeterministicSessionConfig Clone() => (DeterministicSessionConfig)MemberwiseClone();
    }

    /// <summary>Base of a frame of a deterministic session.</summary>
    public abstract class DeterministicFrame
    {
    }

    /// <summary>Base of the commands that clients send into the simulation. Serialize writes or reads the command's
    /// fields through the stream, as the stream's direction says.</summary>
    public abstract class DeterministicCommand
    {
        public virtual void Serialize(BitStream stream)
        {
        }
    }

    /// <summary>A stream that a command serializes into (Writing) or out of (Reading).</summary>
    public sealed class BitStream
    {
        private readonly MemoryStream buffer;
        private readonly BinaryWriter writer;
        private readonly BinaryReader reader;

        public BitStream()
        {
            buffer = new MemoryStream();
            writer = new BinaryWriter(buffer);
        }

        public BitStream(byte[] data)
        {
            buffer = new MemoryStream(data ?? Array.Empty<byte>());
            reader = new BinaryReader(buffer);
        }

        public bool Writing => writer != null;
        public bool Reading => reader != null;

        public byte[] ToArray() => buffer.ToArray();

        public void Serialize(ref bool value)
        {
            if (Writing) writer.Write(value); else value = reader.ReadBoolean();
        }

        public void Serialize(ref byte value)
        {
            if (Writing) writer.Write(value); else value = reader.ReadByte();
        }

        public void Serialize(ref int value)
        {
            if (Writing) writer.Write(value); else value = reader.ReadInt32();
        }

        public void Serialize(ref uint value)
        {
            if (Writing) writer.Write(value); else value = reader.ReadUInt32();
        }

        public void Serialize(ref long value)
        {
            if (Writing) writer.Write(value); else value = reader.ReadInt64();
        }

        public void Serialize(ref ulong value)
        {
            if (Writing) writer.Write(value); else value = reader.ReadUInt64();
        }

        public void Serialize(ref float value)
        {
            if (Writing) writer.Write(value); else value = reader.ReadSingle();
        }

        public void Serialize(ref string value)
        {
            if (Writing) writer.Write(value ?? ""); else value = reader.ReadString();
        }

        public void Serialize(ref FP value)
        {
            if (Writing) writer.Write(value.RawValue); else value = FP.FromRaw(reader.ReadInt64());
        }

        public void Serialize(ref FPVector2 value)
        {
            Serialize(ref value.X);
            Serialize(ref value.Y);
        }

        public void Serialize(ref FPVector3 value)
        {
            Serialize(ref value.X);
            Serialize(ref value.Y);
            Serialize(ref value.Z);
        }
    }

    /// <summary>The session of a running game: its mode, players and which of them are on this client.</summary>
    public class DeterministicSession
    {
        private readonly List<int> localPlayers = new List<int>();

        public DeterministicSession(DeterministicSessionConfig config, DeterministicGameMode gameMode, int playerCount)
        {
            SessionConfig = config ?? new DeterministicSessionConfig();
            GameMode = gameMode;
            PlayerCount = playerCount;
        }

        public DeterministicSessionConfig SessionConfig { get; }
        public DeterministicGameMode GameMode { get; }
        public int PlayerCount { get; }
        public bool IsPaused { get; set; }
        public bool IsRunning { get; internal set; }
        public bool IsOnline => GameMode == DeterministicGameMode.Multiplayer;
        public bool IsLocal => GameMode == DeterministicGameMode.Local;
        public bool IsReplay => GameMode == DeterministicGameMode.Replay;
        public bool IsSpectating => GameMode == DeterministicGameMode.Spectating;
        public int FrameVerified { get; internal set; }
        public int FramePredicted { get; internal set; }
        public double AccumulatedTime { get; internal set; }
        public int LocalPlayerCount => localPlayers.Count;

        /// <summary>The players that this client controls.</summary>
        public IReadOnlyList<int> LocalPlayerIndices => localPlayers;

        public bool IsLocalPlayer(int player) => localPlayers.Contains(player);

        internal void AddLocalPlayer(int player)
        {
            if (!localPlayers.Contains(player))
            {
                localPlayers.Add(player);
            }
        }
    }
}
