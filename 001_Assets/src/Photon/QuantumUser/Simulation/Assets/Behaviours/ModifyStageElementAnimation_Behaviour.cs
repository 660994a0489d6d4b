using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ModifyStageElementAnimation_Behaviour : StateBehaviour
  {
  }
}
