using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(InputBuffer))]
  public unsafe class InputBuffer_Prototype : ComponentPrototype<InputBuffer>
  {
    public MapEntityId Entity;
    public QBoolean Active;
    [HideInInspector]
    public int LastHistoryElementIndex;
    [HideInInspector]
    public int BufferHistorySize;
    [HideInInspector]
    public InputFlag_Prototype PreviousInput;
    [HideInInspector]
    public FP PreviousLeftStickX;
    [HideInInspector]
    public FP PreviousLeftStickY;
    [HideInInspector]
    public InputFlag_Prototype CurrentInput;
    [HideInInspector]
    public FP CurrentLeftStickX;
    [HideInInspector]
    public FP CurrentLeftStickY;
    [HideInInspector]
    public AssetRefInputCheck_Behaviour CurrentInputCheckbehaviour;
    [HideInInspector]
    public ButtonTimersContainer_Prototype ButtonTimersContainer;
    [HideInInspector]
    [ArrayLength(60)]
    public InputValue_Prototype[] BufferHistory = new InputValue_Prototype[60];

    public override void Materialize(FrameBase frame, ref InputBuffer result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Active = Active;
      result.LastHistoryElementIndex = LastHistoryElementIndex;
      result.BufferHistorySize = BufferHistorySize;
      result.PreviousInput = PreviousInput;
      result.PreviousLeftStickX = PreviousLeftStickX;
      result.PreviousLeftStickY = PreviousLeftStickY;
      result.CurrentInput = CurrentInput;
      result.CurrentLeftStickX = CurrentLeftStickX;
      result.CurrentLeftStickY = CurrentLeftStickY;
      result.CurrentInputCheckbehaviour = CurrentInputCheckbehaviour;
      ButtonTimersContainer?.Materialize(frame, ref result.ButtonTimersContainer, in context);
      for (int i = 0; BufferHistory != null && i < BufferHistory.Length && i < result.BufferHistory.Length; i++)
      {
        BufferHistory?[i]?.Materialize(frame, ref *result.BufferHistory.GetPointer(i), in context);
      }
    }
  }
}
