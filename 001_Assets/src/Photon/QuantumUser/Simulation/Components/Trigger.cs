using System;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct Trigger : IComponent
  {
    public EntityRef Entity;
    public QBoolean Active;
    public QListPtr<EntityRef> BodiesInTrigger;
    public EntityRef TriggerEnterEntity;
    public EntityRef TriggerExitEntity;
  }
}
