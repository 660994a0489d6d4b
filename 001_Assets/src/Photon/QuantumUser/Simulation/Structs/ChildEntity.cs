using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct ChildEntity
  {
    public EntityRef Entity;
    public FPVector2 InitialPosition;
  }
}
