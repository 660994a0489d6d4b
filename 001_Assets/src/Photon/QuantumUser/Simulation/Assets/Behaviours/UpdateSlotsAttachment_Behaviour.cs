using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class UpdateSlotsAttachment_Behaviour : StateBehaviour
  {
  }
}
