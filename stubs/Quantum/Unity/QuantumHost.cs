// Stand-in for the part of Quantum's Unity integration that follows the player's life: when the host resets the
// engine (EngineHost.Reset), running games end and the static dispatchers and asset database forget everything.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Quantum
{
    internal static class QuantumHost
    {
        [ModuleInitializer]
        internal static void Register()
        {
            EngineHost.Resetting += Reset;
        }

        private static void Reset()
        {
            QuantumRunner.ShutdownAll();
            QuantumGame.HostSystems.Clear();
            QuantumEvent.Clear();
            QuantumCallback.Clear();
            UnityDB.Clear();
            EntityViewUpdater.ClearViews();
        }
    }
}
