using System;
using Photon.Deterministic;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CustomAnimator : IComponent
  {
    public QBoolean Active;
    public EntityRef Entity;
    public AssetRefAnimationsPoolData AnimationsPool;
    public AssetRefAnimationBakedJointsData BakedJointsData;
    private fixed byte _CurrentClips_[5 * CustomAnimatorPlayableClipInfo.SIZE];
    public FixedArray<CustomAnimatorPlayableClipInfo> CurrentClips
    {
      get
      {
        fixed (byte* p = _CurrentClips_)
        {
          return new FixedArray<CustomAnimatorPlayableClipInfo>(p, CustomAnimatorPlayableClipInfo.SIZE, 5);
        }
      }
    }
    public int HighestWeightClipIndex;
    public FP HighestWeightClipTime;
    private fixed byte _PreviousClips_[5 * CustomAnimatorPlayableClipInfo.SIZE];
    public FixedArray<CustomAnimatorPlayableClipInfo> PreviousClips
    {
      get
      {
        fixed (byte* p = _PreviousClips_)
        {
          return new FixedArray<CustomAnimatorPlayableClipInfo>(p, CustomAnimatorPlayableClipInfo.SIZE, 5);
        }
      }
    }
    public FP TransitionDuration;
    public FP TransitionTime;
    public QBoolean Blend1DActive;
    public QBoolean Blend2DActive;
    public FP CurrentBlendX;
    public FP CurrentBlendY;
    public QListPtr<AnimationSpeedElement> CurrentSpeedData0;
    public QListPtr<AnimationSpeedElement> CurrentSpeedData1;
    public QListPtr<AnimationSpeedElement> CurrentSpeedData2;
    public QListPtr<AnimationSpeedElement> CurrentSpeedData3;
    public QListPtr<AnimationSpeedElement> CurrentSpeedData4;
    public QListPtr<AnimationSpeedElement> PreviousSpeedData0;
    public QListPtr<AnimationSpeedElement> PreviousSpeedData1;
    public QListPtr<AnimationSpeedElement> PreviousSpeedData2;
    public QListPtr<AnimationSpeedElement> PreviousSpeedData3;
    public QListPtr<AnimationSpeedElement> PreviousSpeedData4;
    public FP Speed;
    public QDictionaryPtr<Int32, CustomSubAnimatorPlayableClipInfo> SubAnimatorClip;
  }
}
