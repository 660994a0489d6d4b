/*
 * Carries the editor data for an input buffer and copies it into the simulation prototype in
 * Convert. Only the Entity reference needs the converter. The history array, the previous and
 * current input snapshots, the button timers and the behaviour asset reference pass straight
 * through. Active and Entity are the only fields left visible in the inspector.
 */
using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.InputBuffer))]
  [System.Serializable]
  public unsafe class InputBuffer_Prototype : PrototypeAdapter<Quantum.Prototypes.InputBuffer_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;
    public QBoolean Active;
    [Inspector.HideInInspector]
    public int LastHistoryElementIndex;
    [Inspector.HideInInspector]
    public int BufferHistorySize;
    [Inspector.HideInInspector]
    public InputFlag_Prototype PreviousInput;
    [Inspector.HideInInspector]
    public FP PreviousLeftStickX;
    [Inspector.HideInInspector]
    public FP PreviousLeftStickY;
    [Inspector.HideInInspector]
    public InputFlag_Prototype CurrentInput;
    [Inspector.HideInInspector]
    public FP CurrentLeftStickX;
    [Inspector.HideInInspector]
    public FP CurrentLeftStickY;
    [Inspector.HideInInspector]
    public AssetRefInputCheck_Behaviour CurrentInputCheckbehaviour;
    [Inspector.HideInInspector]
    public ButtonTimersContainer_Prototype ButtonTimersContainer;

    public sealed override Quantum.Prototypes.InputBuffer_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.InputBuffer_Prototype result = new Quantum.Prototypes.InputBuffer_Prototype();

      converter.Convert(Entity, out result.Entity);
      result.Active = Active;
      result.LastHistoryElementIndex = LastHistoryElementIndex;
      result.BufferHistorySize = BufferHistorySize;
      // BufferHistory is assigned without any per-element conversion, unlike the entity reference
      // above it.
      result.BufferHistory = BufferHistory;
      result.PreviousInput = PreviousInput;
      result.PreviousLeftStickX = PreviousLeftStickX;
      result.PreviousLeftStickY = PreviousLeftStickY;
      result.CurrentInput = CurrentInput;
      result.CurrentLeftStickX = CurrentLeftStickX;
      result.CurrentLeftStickY = CurrentLeftStickY;
      result.CurrentInputCheckbehaviour = CurrentInputCheckbehaviour;
      result.ButtonTimersContainer = ButtonTimersContainer;

      return result;
    }

    /// <summary>
    /// The array is created with 60 slots to match the declared fixed length of 60, so a freshly
    /// made adapter already has the full size, with every element at its default.
    /// </summary>
    [Inspector.HideInInspector]
    [Inspector.ArrayLengthAttribute(60)]
    public InputValue_Prototype[] BufferHistory = new InputValue_Prototype[60];
  }
}
