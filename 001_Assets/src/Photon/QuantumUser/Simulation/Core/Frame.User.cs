using Photon.Deterministic;

namespace Quantum
{
  /// <summary>The project's part of the frame: its globals, the players' input and typed access to the components that
  /// the views read most.</summary>
  public unsafe partial class Frame
  {
    public _globals_* Global { get; private set; }

    partial void AllocGen()
    {
      Global = (_globals_*)AllocateBlock(sizeof(_globals_));
    }

    public Input* GetPlayerInput(PlayerRef player)
    {
      return (Input*)GetPlayerInputBlock(player, sizeof(Input));
    }

    /// <summary>The frame counter of an animation one tick later: it advances by the game's speed (not at all while
    /// the game is paused).</summary>
    public FP UpdateFrameCounter(FP counter)
    {
      if (GameTimeManager.TryFind(this, out GameTimeManager* gameTimeManager))
      {
        return gameTimeManager->Paused ? counter : counter + gameTimeManager->GameSpeed;
      }
      return counter + FP._1;
    }

    public bool TryGetTransform(EntityRef entity, out Transform2D* transform)
    {
      return Unsafe.TryGetPointer(entity, out transform);
    }

    public bool TryGetPhysicsBody(EntityRef entity, out PhysicsBody* physicsBody)
    {
      return Unsafe.TryGetPointer(entity, out physicsBody);
    }

    public bool TryGetSpeedRunnersCharacter(EntityRef entity, out SpeedRunnersCharacter* speedRunnersCharacter)
    {
      return Unsafe.TryGetPointer(entity, out speedRunnersCharacter);
    }

    public bool TryGetGrab(EntityRef entity, out Grab* grab)
    {
      return Unsafe.TryGetPointer(entity, out grab);
    }

    public bool TryGetCombatDamage(EntityRef entity, out CombatDamage* combatDamage)
    {
      return Unsafe.TryGetPointer(entity, out combatDamage);
    }
  }
}
