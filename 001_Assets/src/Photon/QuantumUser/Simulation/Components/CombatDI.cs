using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CombatDI : IComponent
  {
    public EntityRef Entity;
    public QBoolean CalculateDI;
    public FP DIAngle;
    public FPVector2 SDI;
    public int TriggeredSDIs;
  }
}
