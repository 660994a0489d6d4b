/*
 * Builds the simulation jump prototype from editor data. Entity is the only field passed through
 * the converter. The jump settings asset reference and every hidden runtime field, from
 * anticipation frames to wall contact flags, are copied as they are.
 */
using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.Jump))]
  [System.Serializable]
  public unsafe class Jump_Prototype : PrototypeAdapter<Quantum.Prototypes.Jump_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;
    /// <summary>
    /// JumpData and Entity are the only fields left visible in the inspector; all the others are
    /// hidden but still serialized and copied.
    /// </summary>
    public AssetRefJumpSettingsData JumpData;
    [Inspector.HideInInspector]
    public int JumpAnticipationFrames;
    [Inspector.HideInInspector]
    public QBoolean DoShortJump;
    [Inspector.HideInInspector]
    public JumpType_Prototype ActiveJump;
    /// <summary>
    /// JumpImpulseFrames is an FP fixed-point value, not an int like JumpAnticipationFrames, so
    /// fractional frame counts survive the copy.
    /// </summary>
    [Inspector.HideInInspector]
    public FP JumpImpulseFrames;
    [Inspector.HideInInspector]
    public FPVector2 JumpImpulseVelocity;
    [Inspector.HideInInspector]
    public FPVector2 ReferenceLeftStick;
    [Inspector.HideInInspector]
    public QBoolean OnWallSlide;
    [Inspector.HideInInspector]
    public QBoolean TouchingFrontWall;
    [Inspector.HideInInspector]
    public QBoolean TouchingBackWall;

    public sealed override Quantum.Prototypes.Jump_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.Jump_Prototype result = new Quantum.Prototypes.Jump_Prototype();

      converter.Convert(Entity, out result.Entity);
      result.JumpData = JumpData;
      result.JumpAnticipationFrames = JumpAnticipationFrames;
      result.DoShortJump = DoShortJump;
      result.ActiveJump = ActiveJump;
      result.JumpImpulseFrames = JumpImpulseFrames;
      result.JumpImpulseVelocity = JumpImpulseVelocity;
      result.ReferenceLeftStick = ReferenceLeftStick;
      result.OnWallSlide = OnWallSlide;
      result.TouchingFrontWall = TouchingFrontWall;
      result.TouchingBackWall = TouchingBackWall;

      return result;
    }
  }
}
