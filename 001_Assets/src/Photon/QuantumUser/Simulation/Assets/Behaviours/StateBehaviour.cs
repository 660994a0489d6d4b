using System;

namespace Quantum
{
  [Serializable]
  public abstract unsafe partial class StateBehaviour : AssetObject
  {
  }
}
