using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class GameEntityData : AssetObject
  {
    public HashString EntityName;
    public AssetRefStateMachineData StateMachineData;
    public AssetRefAnimationsPoolData AnimationsPoolData;
  }
}
