using System;
using Photon.Deterministic;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CustomAnimator))]
  public unsafe class CustomAnimator_Prototype : ComponentPrototype<CustomAnimator>
  {
    public QBoolean Active;
    public MapEntityId Entity;
    public AssetRefAnimationsPoolData AnimationsPool;
    public AssetRefAnimationBakedJointsData BakedJointsData;
    [HideInInspector]
    [ArrayLength(5)]
    public CustomAnimatorPlayableClipInfo_Prototype[] CurrentClips = new CustomAnimatorPlayableClipInfo_Prototype[5];
    [HideInInspector]
    public int HighestWeightClipIndex;
    [HideInInspector]
    public FP HighestWeightClipTime;
    [HideInInspector]
    [ArrayLength(5)]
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
    [HideInInspector]
    [DynamicCollection]
    public AnimationSpeedElement_Prototype[] CurrentSpeedData0 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [DynamicCollection]
    public AnimationSpeedElement_Prototype[] CurrentSpeedData1 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [DynamicCollection]
    public AnimationSpeedElement_Prototype[] CurrentSpeedData2 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [DynamicCollection]
    public AnimationSpeedElement_Prototype[] CurrentSpeedData3 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [DynamicCollection]
    public AnimationSpeedElement_Prototype[] CurrentSpeedData4 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [DynamicCollection]
    public AnimationSpeedElement_Prototype[] PreviousSpeedData0 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [DynamicCollection]
    public AnimationSpeedElement_Prototype[] PreviousSpeedData1 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [DynamicCollection]
    public AnimationSpeedElement_Prototype[] PreviousSpeedData2 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [DynamicCollection]
    public AnimationSpeedElement_Prototype[] PreviousSpeedData3 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    [DynamicCollection]
    public AnimationSpeedElement_Prototype[] PreviousSpeedData4 = Array.Empty<AnimationSpeedElement_Prototype>();
    [HideInInspector]
    public FP Speed;
    [Dictionary]
    [DynamicCollection]
    public DictionaryEntry_Int32_CustomSubAnimatorPlayableClipInfo_Prototype[] SubAnimatorClip = Array.Empty<DictionaryEntry_Int32_CustomSubAnimatorPlayableClipInfo_Prototype>();

    public override void Materialize(FrameBase frame, ref CustomAnimator result, in PrototypeMaterializationContext context)
    {
      result.Active = Active;
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.AnimationsPool = AnimationsPool;
      result.BakedJointsData = BakedJointsData;
      for (int i = 0; CurrentClips != null && i < CurrentClips.Length && i < result.CurrentClips.Length; i++)
      {
        CurrentClips?[i]?.Materialize(frame, ref *result.CurrentClips.GetPointer(i), in context);
      }
      result.HighestWeightClipIndex = HighestWeightClipIndex;
      result.HighestWeightClipTime = HighestWeightClipTime;
      for (int i = 0; PreviousClips != null && i < PreviousClips.Length && i < result.PreviousClips.Length; i++)
      {
        PreviousClips?[i]?.Materialize(frame, ref *result.PreviousClips.GetPointer(i), in context);
      }
      result.TransitionDuration = TransitionDuration;
      result.TransitionTime = TransitionTime;
      result.Blend1DActive = Blend1DActive;
      result.Blend2DActive = Blend2DActive;
      result.CurrentBlendX = CurrentBlendX;
      result.CurrentBlendY = CurrentBlendY;
      result.CurrentSpeedData0 = PrototypeLists.Materialize(frame, CurrentSpeedData0, in context);
      result.CurrentSpeedData1 = PrototypeLists.Materialize(frame, CurrentSpeedData1, in context);
      result.CurrentSpeedData2 = PrototypeLists.Materialize(frame, CurrentSpeedData2, in context);
      result.CurrentSpeedData3 = PrototypeLists.Materialize(frame, CurrentSpeedData3, in context);
      result.CurrentSpeedData4 = PrototypeLists.Materialize(frame, CurrentSpeedData4, in context);
      result.PreviousSpeedData0 = PrototypeLists.Materialize(frame, PreviousSpeedData0, in context);
      result.PreviousSpeedData1 = PrototypeLists.Materialize(frame, PreviousSpeedData1, in context);
      result.PreviousSpeedData2 = PrototypeLists.Materialize(frame, PreviousSpeedData2, in context);
      result.PreviousSpeedData3 = PrototypeLists.Materialize(frame, PreviousSpeedData3, in context);
      result.PreviousSpeedData4 = PrototypeLists.Materialize(frame, PreviousSpeedData4, in context);
      result.Speed = Speed;
      if (SubAnimatorClip != null && SubAnimatorClip.Length > 0)
      {
        QDictionary<Int32, CustomSubAnimatorPlayableClipInfo> dictionary = frame.AllocateDictionary<Int32, CustomSubAnimatorPlayableClipInfo>(SubAnimatorClip.Length);
        foreach (DictionaryEntry_Int32_CustomSubAnimatorPlayableClipInfo_Prototype entry in SubAnimatorClip)
        {
          CustomSubAnimatorPlayableClipInfo value = default;
          entry.Value?.Materialize(frame, ref value, in context);
          dictionary[entry.Key] = value;
        }
        result.SubAnimatorClip = dictionary;
      }
    }
  }
}
