using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct ObjectVisibilityData
  {
    public int RigIDHash;
    public int ObjectIDHash;
    public QBoolean Visibility;
  }
}
