using System;

namespace Quantum
{
  [Serializable]
  public struct BakedObjectVisibility
  {
    public int MeshHash;
    public bool Value;
  }
}
