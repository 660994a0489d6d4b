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
      if (CurrentSpeedData0 != null && CurrentSpeedData0.Length > 0)
      {
        QList<AnimationSpeedElement> list = frame.AllocateList<AnimationSpeedElement>(CurrentSpeedData0.Length);
        for (int i = 0; i < CurrentSpeedData0.Length; i++)
        {
          AnimationSpeedElement item = default;
          CurrentSpeedData0[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.CurrentSpeedData0 = list;
      }
      if (CurrentSpeedData1 != null && CurrentSpeedData1.Length > 0)
      {
        QList<AnimationSpeedElement> list = frame.AllocateList<AnimationSpeedElement>(CurrentSpeedData1.Length);
        for (int i = 0; i < CurrentSpeedData1.Length; i++)
        {
          AnimationSpeedElement item = default;
          CurrentSpeedData1[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.CurrentSpeedData1 = list;
      }
      if (CurrentSpeedData2 != null && CurrentSpeedData2.Length > 0)
      {
        QList<AnimationSpeedElement> list = frame.AllocateList<AnimationSpeedElement>(CurrentSpeedData2.Length);
        for (int i = 0; i < CurrentSpeedData2.Length; i++)
        {
          AnimationSpeedElement item = default;
          CurrentSpeedData2[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.CurrentSpeedData2 = list;
      }
      if (CurrentSpeedData3 != null && CurrentSpeedData3.Length > 0)
      {
        QList<AnimationSpeedElement> list = frame.AllocateList<AnimationSpeedElement>(CurrentSpeedData3.Length);
        for (int i = 0; i < CurrentSpeedData3.Length; i++)
        {
          AnimationSpeedElement item = default;
          CurrentSpeedData3[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.CurrentSpeedData3 = list;
      }
      if (CurrentSpeedData4 != null && CurrentSpeedData4.Length > 0)
      {
        QList<AnimationSpeedElement> list = frame.AllocateList<AnimationSpeedElement>(CurrentSpeedData4.Length);
        for (int i = 0; i < CurrentSpeedData4.Length; i++)
        {
          AnimationSpeedElement item = default;
          CurrentSpeedData4[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.CurrentSpeedData4 = list;
      }
      if (PreviousSpeedData0 != null && PreviousSpeedData0.Length > 0)
      {
        QList<AnimationSpeedElement> list = frame.AllocateList<AnimationSpeedElement>(PreviousSpeedData0.Length);
        for (int i = 0; i < PreviousSpeedData0.Length; i++)
        {
          AnimationSpeedElement item = default;
          PreviousSpeedData0[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.PreviousSpeedData0 = list;
      }
      if (PreviousSpeedData1 != null && PreviousSpeedData1.Length > 0)
      {
        QList<AnimationSpeedElement> list = frame.AllocateList<AnimationSpeedElement>(PreviousSpeedData1.Length);
        for (int i = 0; i < PreviousSpeedData1.Length; i++)
        {
          AnimationSpeedElement item = default;
          PreviousSpeedData1[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.PreviousSpeedData1 = list;
      }
      if (PreviousSpeedData2 != null && PreviousSpeedData2.Length > 0)
      {
        QList<AnimationSpeedElement> list = frame.AllocateList<AnimationSpeedElement>(PreviousSpeedData2.Length);
        for (int i = 0; i < PreviousSpeedData2.Length; i++)
        {
          AnimationSpeedElement item = default;
          PreviousSpeedData2[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.PreviousSpeedData2 = list;
      }
      if (PreviousSpeedData3 != null && PreviousSpeedData3.Length > 0)
      {
        QList<AnimationSpeedElement> list = frame.AllocateList<AnimationSpeedElement>(PreviousSpeedData3.Length);
        for (int i = 0; i < PreviousSpeedData3.Length; i++)
        {
          AnimationSpeedElement item = default;
          PreviousSpeedData3[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.PreviousSpeedData3 = list;
      }
      if (PreviousSpeedData4 != null && PreviousSpeedData4.Length > 0)
      {
        QList<AnimationSpeedElement> list = frame.AllocateList<AnimationSpeedElement>(PreviousSpeedData4.Length);
        for (int i = 0; i < PreviousSpeedData4.Length; i++)
        {
          AnimationSpeedElement item = default;
          PreviousSpeedData4[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.PreviousSpeedData4 = list;
      }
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
