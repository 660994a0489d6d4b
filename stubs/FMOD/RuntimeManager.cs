// Stand-in for FMOD for Unity (namespace FMODUnity): RuntimeManager, RuntimeUtils and StudioListener. The host side
// declares which events each bank holds (RegisterEvent) and can list the live instances; nothing makes sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using FMOD;
using FMOD.Studio;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace FMODUnity
{
    public class EventNotFoundException : Exception
    {
        public EventNotFoundException(string path) : base("FMOD Studio event not found '" + path + "'")
        {
        }
    }

    public static class RuntimeManager
    {
        public static FMOD.Studio.System StudioSystem => default;

        /// <summary>True when no bank load is still in progress (loads complete at the start of the next frame).</summary>
        public static bool HaveAllBanksLoaded => StudioRuntime.PendingBanks.Count == 0;

        /// <summary>Sample data is not modelled: nothing is ever loading.</summary>
        public static bool AnySampleDataLoading() => false;

        /// <summary>Starts loading the bank that the reference names (its asset GUID is the bank's name); banks are
        /// counted, so a bank loaded twice needs two unloads.</summary>
        public static void LoadBank(AssetReference bank)
        {
            StudioRuntime.PendingBanks.Add(bank.AssetGUID);
        }

        public static void UnloadBank(AssetReference bank)
        {
            string name = bank.AssetGUID;
            if (StudioRuntime.PendingBanks.Remove(name))
            {
                return;
            }
            if (!StudioRuntime.LoadedBanks.TryGetValue(name, out int count))
            {
                return;
            }
            if (count > 1)
            {
                StudioRuntime.LoadedBanks[name] = count - 1;
                return;
            }
            StudioRuntime.LoadedBanks.Remove(name);
            StudioRuntime.DestroyOrphans();
        }

        public static bool HasBankLoaded(string bankName) => bankName != null && StudioRuntime.LoadedBanks.ContainsKey(bankName);

        /// <summary>The event's GUID (made from its path); throws EventNotFoundException when no loaded bank holds it.</summary>
        public static FMOD.GUID PathToGUID(string path)
        {
            if (!StudioRuntime.EventExists(path))
            {
                throw new EventNotFoundException(path);
            }
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(path));
            return new FMOD.GUID
            {
                Data1 = BitConverter.ToInt32(hash, 0),
                Data2 = BitConverter.ToInt32(hash, 4),
                Data3 = BitConverter.ToInt32(hash, 8),
                Data4 = BitConverter.ToInt32(hash, 12),
            };
        }

        /// <summary>A new stopped instance of the event; throws EventNotFoundException when no loaded bank holds it.</summary>
        public static EventInstance CreateInstance(string path)
        {
            int length = StudioRuntime.EventLength(path);
            if (length < 0)
            {
                throw new EventNotFoundException(path);
            }
            var state = new EventInstanceState(path, length);
            StudioRuntime.Instances.Add(state);
            return new EventInstance(state);
        }

        public static Bus GetBus(string path) => new Bus(path);

        // ----- host side -----

        /// <summary>Declares that a bank holds an event, with its length in milliseconds (0: plays until stopped).</summary>
        public static void RegisterEvent(string bankName, string eventPath, int lengthMs = 0)
        {
            if (!StudioRuntime.BankContents.TryGetValue(bankName, out Dictionary<string, int> events))
            {
                events = new Dictionary<string, int>();
                StudioRuntime.BankContents[bankName] = events;
            }
            events[eventPath] = lengthMs;
        }

        /// <summary>The instances created and not yet destroyed, in creation order.</summary>
        public static IReadOnlyList<EventInstanceState> LiveInstances => StudioRuntime.Instances;

        /// <summary>The paths of the instances that are playing now.</summary>
        public static List<string> PlayingEvents() => StudioRuntime.Instances.Where(i => i.State == PLAYBACK_STATE.PLAYING).Select(i => i.Path).ToList();

        public static IReadOnlyDictionary<string, float> GlobalParameters => StudioRuntime.GlobalParameters;

        public static IReadOnlyDictionary<string, string> GlobalLabels => StudioRuntime.GlobalLabels;

        /// <summary>Forgets banks, instances, buses and parameters (EngineHost.Reset does it too).</summary>
        public static void Reset() => StudioRuntime.Reset();
    }

    public static class RuntimeUtils
    {
        public static ATTRIBUTES_3D To3DAttributes(Vector3 position)
        {
            return new ATTRIBUTES_3D
            {
                position = new VECTOR { x = position.x, y = position.y, z = position.z },
            };
        }
    }

    /// <summary>The listener component: where the game hears from. Positions are kept by its Transform.</summary>
    public class StudioListener : MonoBehaviour
    {
    }
}
