using System;
using Photon.Deterministic;

namespace Quantum
{
  /// <summary>A factor on the game's speed, added and removed by ID (the cheats menu's FreezeGame stops the game while it is open)</summary>
  [Serializable]
  public struct GameSpeedModifier
  {
    public HashString ID;
    public FP Speed;
    public bool Override;

    public GameSpeedModifier(HashString id, FP speed, bool overrideOthers)
    {
      ID = id;
      Speed = speed;
      Override = overrideOthers;
    }
  }
}
