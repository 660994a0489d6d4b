using System;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct ParentObject : IComponent
  {
    public EntityRef ParentEntity;
    public QListPtr<ChildEntity> ChildEntities;
  }
}
