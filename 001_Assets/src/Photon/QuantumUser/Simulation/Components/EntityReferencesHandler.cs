using System;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct EntityReferencesHandler : IComponent
  {
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<GameEntityReference> Entities;
  }
}
