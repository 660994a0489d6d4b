using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class NotifyGeneralCharacterVOEvent_Behaviour : StateBehaviour
  {
  }
}
