using System;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct DestroyEntitiesManager : IComponent
  {
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<EntityRef> EntitiesToDestroy;
  }
}
