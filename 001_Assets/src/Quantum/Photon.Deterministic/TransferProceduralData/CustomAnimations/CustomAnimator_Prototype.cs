/*
 * Adapts Unity-side CustomAnimator data into Quantum.Prototypes.CustomAnimator_Prototype. Convert
 * resolves only the Entity reference through the converter. Every other field is assigned
 * directly, including the asset references, the two five-slot clip arrays, the ten speed arrays
 * and the sub-animator dictionary entries. Arrays are reference types, so the result shares those
 * arrays with this adapter instead of getting copies, and a change to one after Convert is seen
 * through the other. Most fields are hidden from the Inspector; only Active, Entity, the two asset
 * references and SubAnimatorClip are editable there.
 */
using Photon.Deterministic;
using Quantum;
using System;
using System.Collections.Generic;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(CustomAnimator))]
  public unsafe class CustomAnimator_Prototype : PrototypeAdapter<Quantum.Prototypes.CustomAnimator_Prototype> {
    /// <summary>
    /// Convert never reads Active itself, so an inactive animator is still converted in full.
    /// </summary>
    public QBoolean Active;
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    public AssetRefAnimationsPoolData AnimationsPool;
    public AssetRefAnimationBakedJointsData BakedJointsData;
    /// <summary>
    /// ArrayLength(5) sets the Inspector length to five, and the initializer creates exactly five
    /// slots. Convert passes the arrays on without checking their length, so a differently sized
    /// array assigned from code reaches the result as it is.
    /// </summary>
    [HideInInspector]
    [Quantum.Inspector.ArrayLength(5)]
    public CustomAnimatorPlayableClipInfo_Prototype[] CurrentClips = new CustomAnimatorPlayableClipInfo_Prototype[5];
    /// <summary>
    /// HighestWeightClipIndex is a plain int, and Convert does not check that it falls inside the
    /// five-slot clip arrays.
    /// </summary>
    [HideInInspector]
    public int HighestWeightClipIndex;
    [HideInInspector]
    public FP HighestWeightClipTime;
    [HideInInspector]
    [Quantum.Inspector.ArrayLength(5)]
    public CustomAnimatorPlayableClipInfo_Prototype[] PreviousClips = new CustomAnimatorPlayableClipInfo_Prototype[5];
    [HideInInspector]
    public FP TransitionDuration;
    [HideInInspector]
    public FP TransitionTime;
    [HideInInspector]
    public QBoolean Blend1DActive;
    [HideInInspector]
    public QBoolean Blend2DActive;
    [HideInInspector]
    public FP CurrentBlendX;
    [HideInInspector]
    public FP CurrentBlendY;
    /// <summary>
    /// Each speed array starts as the shared Array.Empty instance, so an adapter that was never
    /// edited hands that same empty array to the result.
    /// </summary>
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public AnimationSpeedElement_Prototype[] CurrentSpeedData0 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public AnimationSpeedElement_Prototype[] CurrentSpeedData1 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public AnimationSpeedElement_Prototype[] CurrentSpeedData2 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public AnimationSpeedElement_Prototype[] CurrentSpeedData3 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public AnimationSpeedElement_Prototype[] CurrentSpeedData4 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public AnimationSpeedElement_Prototype[] PreviousSpeedData0 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public AnimationSpeedElement_Prototype[] PreviousSpeedData1 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public AnimationSpeedElement_Prototype[] PreviousSpeedData2 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public AnimationSpeedElement_Prototype[] PreviousSpeedData3 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public AnimationSpeedElement_Prototype[] PreviousSpeedData4 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    public FP Speed;
    /// <summary>
    /// Stored as an array of key/value entries because Unity cannot serialize a dictionary. Convert
    /// does not check for duplicate Int32 keys and passes the entries through unchanged.
    /// </summary>
    [Quantum.Inspector.Dictionary()]
    [Quantum.Inspector.DynamicCollection()]
    public DictionaryEntry_Int32_CustomSubAnimatorPlayableClipInfo_Prototype[] SubAnimatorClip = Array.Empty<DictionaryEntry_Int32_CustomSubAnimatorPlayableClipInfo_Prototype>();
    public sealed override Quantum.Prototypes.CustomAnimator_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.CustomAnimator_Prototype result = new Quantum.Prototypes.CustomAnimator_Prototype();
      result.Active = this.Active;
      // Entity is the only field resolved through the converter. The order of the assignments in
      // Convert has no effect, because none of them reads another.
      converter.Convert(Entity, out result.Entity);
      result.AnimationsPool = this.AnimationsPool;
      result.BakedJointsData = this.BakedJointsData;
      result.HighestWeightClipIndex = this.HighestWeightClipIndex;
      result.HighestWeightClipTime = this.HighestWeightClipTime;
      result.CurrentClips = this.CurrentClips;
      result.PreviousClips = this.PreviousClips;
      result.TransitionDuration = this.TransitionDuration;
      result.TransitionTime = this.TransitionTime;
      result.Blend1DActive = this.Blend1DActive;
      result.Blend2DActive = this.Blend2DActive;
      result.CurrentBlendX = this.CurrentBlendX;
      result.CurrentBlendY = this.CurrentBlendY;
      result.Speed = this.Speed;
      result.CurrentSpeedData0 = this.CurrentSpeedData0;
      result.CurrentSpeedData1 = this.CurrentSpeedData1;
      result.CurrentSpeedData2 = this.CurrentSpeedData2;
      result.CurrentSpeedData3 = this.CurrentSpeedData3;
      result.CurrentSpeedData4 = this.CurrentSpeedData4;
      result.PreviousSpeedData0 = this.PreviousSpeedData0;
      result.PreviousSpeedData1 = this.PreviousSpeedData1;
      result.PreviousSpeedData2 = this.PreviousSpeedData2;
      result.PreviousSpeedData3 = this.PreviousSpeedData3;
      result.PreviousSpeedData4 = this.PreviousSpeedData4;
      result.SubAnimatorClip = this.SubAnimatorClip;

      return result; }
  }
}
