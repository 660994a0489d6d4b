namespace Quantum
{
  /// <summary>Typed access to an entity's components.</summary>
  public static unsafe class EntityUtils
  {
    public static bool TryGetCombatDamage(FrameBase frame, EntityRef entity, out CombatDamage* combatDamage)
    {
      return frame.Unsafe.TryGetPointer(entity, out combatDamage);
    }

    public static bool TryGetCustomAnimator(FrameBase frame, EntityRef entity, out CustomAnimator* customAnimator)
    {
      return frame.Unsafe.TryGetPointer(entity, out customAnimator);
    }

    public static bool TryGetGameEntity(FrameBase frame, EntityRef entity, out GameEntity* gameEntity)
    {
      return frame.Unsafe.TryGetPointer(entity, out gameEntity);
    }

    public static bool TryGetGrab(FrameBase frame, EntityRef entity, out Grab* grab)
    {
      return frame.Unsafe.TryGetPointer(entity, out grab);
    }

    public static bool TryGetPhysicsBody(FrameBase frame, EntityRef entity, out PhysicsBody* physicsBody)
    {
      return frame.Unsafe.TryGetPointer(entity, out physicsBody);
    }

    public static bool TryGetSimpleLineRenderer(FrameBase frame, EntityRef entity, out SimpleLineRenderer* simpleLineRenderer)
    {
      return frame.Unsafe.TryGetPointer(entity, out simpleLineRenderer);
    }

    public static bool TryGetSpeedRunnersCharacter(FrameBase frame, EntityRef entity, out SpeedRunnersCharacter* speedRunnersCharacter)
    {
      return frame.Unsafe.TryGetPointer(entity, out speedRunnersCharacter);
    }

    public static bool TryGetSpeedRunnersNPC(FrameBase frame, EntityRef entity, out SpeedRunnersNPC* speedRunnersNPC)
    {
      return frame.Unsafe.TryGetPointer(entity, out speedRunnersNPC);
    }

    public static bool TryGetStellarCharacter(FrameBase frame, EntityRef entity, out StellarCharacter* stellarCharacter)
    {
      return frame.Unsafe.TryGetPointer(entity, out stellarCharacter);
    }

    public static bool TryGetStellarNPC(FrameBase frame, EntityRef entity, out StellarNPC* stellarNPC)
    {
      return frame.Unsafe.TryGetPointer(entity, out stellarNPC);
    }

    public static bool TryGetTransform(FrameBase frame, EntityRef entity, out Transform2D* transform)
    {
      return frame.Unsafe.TryGetPointer(entity, out transform);
    }

    public static bool TryGetTrapDoorSwitch(FrameBase frame, EntityRef entity, out TrapDoorSwitch* trapDoorSwitch)
    {
      return frame.Unsafe.TryGetPointer(entity, out trapDoorSwitch);
    }

    public static bool TryGetVisualShake(FrameBase frame, EntityRef entity, out VisualShake* visualShake)
    {
      return frame.Unsafe.TryGetPointer(entity, out visualShake);
    }
  }
}
