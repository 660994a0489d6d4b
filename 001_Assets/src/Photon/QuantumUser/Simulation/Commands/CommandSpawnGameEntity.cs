namespace Quantum
{
  public class CommandSpawnGameEntity : DispatchableCommand
  {
    public AssetRefGameEntityData GameEntityDataRef;
  }
}
