// Quantum's asset database: when a game starts, Quantum's UnityDB holds every asset wrapper (AssetBase) under a
// Resources "DB" folder, so that the simulation finds its assets (the SimulationConfig, the game modes, the camera
// data) by guid. The stand-in's UnityDB knows only what is registered: the Player registers those data files here.
using Quantum;
using UnityEngine;

namespace Player.Match
{
    public static class QuantumDB
    {
        public static void Register()
        {
            foreach (AssetBase asset in Resources.LoadAll<AssetBase>("DB"))
            {
                UnityDB.Register(asset);
            }
        }
    }
}
