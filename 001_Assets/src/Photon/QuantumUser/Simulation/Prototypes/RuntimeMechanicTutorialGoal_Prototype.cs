using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(RuntimeMechanicTutorialGoal))]
  public unsafe class RuntimeMechanicTutorialGoal_Prototype : IStructPrototype<RuntimeMechanicTutorialGoal>
  {
    public int ID;
    public int RequiredNotificationsToComplete;

    public void Materialize(FrameBase frame, ref RuntimeMechanicTutorialGoal result, in PrototypeMaterializationContext context)
    {
      result.ID = ID;
      result.RequiredNotificationsToComplete = RequiredNotificationsToComplete;
    }
  }
}
