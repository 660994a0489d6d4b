// Stand-in for Quantum's game callbacks (dispatched through QuantumCallback) and the QuantumCallbacks behaviour
// whose virtual methods the game calls on every live, enabled instance.
using System;
using System.Runtime.InteropServices;
using Photon.Deterministic;
using UnityEngine;

namespace Quantum
{
    public abstract class CallbackBase : IDispatchable
    {
        public QuantumGame Game { get; internal set; }
    }

    /// <summary>Asks for the input of a local player for the next tick; SetInput answers.</summary>
    public sealed class CallbackPollInput : CallbackBase
    {
        internal byte[] InputBytes;

        public PlayerRef Player { get; internal set; }

        /// <summary>The local player's position among this client's players.</summary>
        public int PlayerSlot { get; internal set; }

        public bool IsInputSet => InputBytes != null;

        public DeterministicInputFlags Flags { get; private set; }

        /// <summary>Gives the player's input (the project's Input struct) for the tick.</summary>
        public unsafe void SetInput<T>(T input, DeterministicInputFlags flags) where T : unmanaged
        {
            byte[] bytes = new byte[sizeof(T)];
            MemoryMarshal.Write(bytes, in input);
            InputBytes = bytes;
            Flags = flags;
        }
    }

    public sealed class CallbackUpdateView : CallbackBase
    {
    }

    public sealed class CallbackGameStarted : CallbackBase
    {
        public bool IsResync { get; internal set; }
    }

    public sealed class CallbackGameResynced : CallbackBase
    {
    }

    public sealed class CallbackGameDestroyed : CallbackBase
    {
    }

    public sealed class CallbackSimulateFinished : CallbackBase
    {
        public Frame Frame { get; internal set; }
    }

    public sealed class CallbackEventsConfirmed : CallbackBase
    {
        public Frame Frame { get; internal set; }
    }

    /// <summary>Behaviour base of scripts that follow the game's life: the game calls these on each live, enabled one.</summary>
    public abstract class QuantumCallbacks : MonoBehaviour
    {
        public virtual void OnGameStart(QuantumGame game)
        {
        }

        public virtual void OnGameResync(QuantumGame game)
        {
        }

        public virtual void OnGameDestroyed(QuantumGame game)
        {
        }

        public virtual void OnUpdateView(QuantumGame game)
        {
        }

        public virtual void OnSimulateFinished(QuantumGame game, Frame frame)
        {
        }

        internal static void Call(Action<QuantumCallbacks> call)
        {
            foreach (QuantumCallbacks callbacks in FindObjectsByType<QuantumCallbacks>(FindObjectsSortMode.None))
            {
                if (!callbacks || !callbacks.isActiveAndEnabled)
                {
                    continue;
                }
                try
                {
                    call(callbacks);
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }
    }
}
