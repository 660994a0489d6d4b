using System;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct EntityReferencesHandler : IComponent
  {
    public QListPtr<GameEntityReference> Entities;
  }
}
