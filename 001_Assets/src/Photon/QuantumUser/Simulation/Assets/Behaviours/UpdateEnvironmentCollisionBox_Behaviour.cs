using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class UpdateEnvironmentCollisionBox_Behaviour : StateBehaviour
  {
  }
}
