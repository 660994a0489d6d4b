using System;

namespace Quantum.Prototypes.Unity
{
  [Serializable]
  [Prototype(typeof(Quantum.CameraTarget))]
  public unsafe class CameraTarget_Prototype : PrototypeAdapter<Quantum.Prototypes.CameraTarget_Prototype>
  {
    public QBoolean Visible;
    public Quantum.Prototypes.SimpleAABB_Prototype FocusRect;

    public sealed override Quantum.Prototypes.CameraTarget_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.CameraTarget_Prototype result = new Quantum.Prototypes.CameraTarget_Prototype();
      result.Visible = Visible;
      result.FocusRect = FocusRect;
      return result;
    }
  }
}
