using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct SpeedRunnersItem : IComponent
  {
    public EntityRef Entity;
    public QBoolean DestroyOnRoundEnd;
  }
}
