using System;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct Trigger : IComponent
  {
    public EntityRef Entity;
    public QBoolean Active;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<EntityRef> BodiesInTrigger;
    public EntityRef TriggerEnterEntity;
    public EntityRef TriggerExitEntity;
  }
}
