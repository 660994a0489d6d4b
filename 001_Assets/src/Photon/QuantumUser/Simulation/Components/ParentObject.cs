using System;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct ParentObject : IComponent
  {
    public EntityRef ParentEntity;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<ChildEntity> ChildEntities;
  }
}
