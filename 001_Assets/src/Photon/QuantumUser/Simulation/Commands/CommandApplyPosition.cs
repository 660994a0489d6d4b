using Photon.Deterministic;

namespace Quantum
{
  public class CommandApplyPosition : DispatchableCommand
  {
    public EntityRef EntityRef;
    public FPVector2 Position;
    public FPVector2 Velocity;
    public int Direction;
    public bool DeactivatePhysics;
  }
}
