using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class PickupItemUsageData : AssetObject
  {
    public HashString ID;
  }
}
