using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct InputBuffer : IComponent
  {
    public EntityRef Entity;
    public QBoolean Active;
    public int LastHistoryElementIndex;
    public int BufferHistorySize;
    public InputFlag PreviousInput;
    public FP PreviousLeftStickX;
    public FP PreviousLeftStickY;
    public InputFlag CurrentInput;
    public FP CurrentLeftStickX;
    public FP CurrentLeftStickY;
    public AssetRefInputCheck_Behaviour CurrentInputCheckbehaviour;
    public ButtonTimersContainer ButtonTimersContainer;
    private fixed byte _BufferHistory_[60 * InputValue.SIZE];
    public FixedArray<InputValue> BufferHistory
    {
      get
      {
        fixed (byte* p = _BufferHistory_)
        {
          return new FixedArray<InputValue>(p, InputValue.SIZE, 60);
        }
      }
    }
  }
}
