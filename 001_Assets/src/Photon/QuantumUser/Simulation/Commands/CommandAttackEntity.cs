namespace Quantum
{
  public class CommandAttackEntity : DispatchableCommand
  {
    public int AttackHash;
    public EntityRef TargetRef;
    public EntityRef InstigatorRef;
  }
}
