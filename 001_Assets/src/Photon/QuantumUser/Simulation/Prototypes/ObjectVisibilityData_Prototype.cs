using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ObjectVisibilityData))]
  public unsafe class ObjectVisibilityData_Prototype : IStructPrototype<ObjectVisibilityData>
  {
    public int RigIDHash;
    public int ObjectIDHash;
    public QBoolean Visibility;

    public void Materialize(FrameBase frame, ref ObjectVisibilityData result, in PrototypeMaterializationContext context)
    {
      result.RigIDHash = RigIDHash;
      result.ObjectIDHash = ObjectIDHash;
      result.Visibility = Visibility;
    }
  }
}
