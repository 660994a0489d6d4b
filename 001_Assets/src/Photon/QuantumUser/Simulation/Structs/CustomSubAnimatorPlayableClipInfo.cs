using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CustomSubAnimatorPlayableClipInfo
  {
    public CustomAnimatorPlayableClipInfo ClipInfo;
  }
}
