using System;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct LayoutManager : IComponent
  {
    public QListPtr<StageEntity> StageEntities;
  }
}
