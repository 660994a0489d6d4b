using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct StellarNPC : IComponent
  {
    public EntityRef Entity;
    public QBoolean Active;
    public EStellarNPCDifficulty Difficulty;
  }
}
