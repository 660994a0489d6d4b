using System;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct LayoutManager : IComponent
  {
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<StageEntity> StageEntities;
  }
}
