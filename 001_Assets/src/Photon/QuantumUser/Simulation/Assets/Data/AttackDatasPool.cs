using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class AttackDatasPool : AssetObject
  {
    public AttackData[] AttackDatas;
  }
}
