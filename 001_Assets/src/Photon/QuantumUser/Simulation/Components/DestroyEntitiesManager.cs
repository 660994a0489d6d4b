using System;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct DestroyEntitiesManager : IComponent
  {
    public QListPtr<EntityRef> EntitiesToDestroy;
  }
}
