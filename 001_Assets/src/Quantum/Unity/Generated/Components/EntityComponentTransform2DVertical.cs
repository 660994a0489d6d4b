/*
 * Fills a Transform2DVertical prototype from the Unity transform on validation or Refresh, with
 * each part gated by its own flag.
 */
using System;
using Photon.Deterministic;
using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="Transform2DVertical_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentTransform2DVertical : EntityComponentBase<Transform2DVertical_Prototype>
{
  [UnityEngine.Tooltip("If not set lossyScale.y of the transform will be used")]
  public Boolean AutoSetHeight = true;
  public Boolean AutoSetPosition = true;

  void OnValidate()
  {
    Refresh();
  }

  public override void Refresh()
  {
    if (AutoSetPosition)
    {
      // Position is the negated world z, so z = 3 gives -3.
      Prototype.Position = -FPMathUtils.ToFP(transform.position.z);
    }

    if (AutoSetHeight)
    { 
      // Uses world-space scale, so any parent scaling is included.
      Prototype.Height = FPMathUtils.ToFP(transform.lossyScale.y);
    }
  }
}
