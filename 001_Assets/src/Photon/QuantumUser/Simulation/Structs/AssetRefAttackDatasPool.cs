using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefAttackDatasPool : IAssetRef<AttackDatasPool>
  {
    public AssetGuid Id;

    AssetGuid IAssetRef<AttackDatasPool>.Id => Id;
  }
}
