/*
 * Copies the Unity transform into a Transform2D prototype as fixed point whenever the editor
 * validates it or Refresh is called. Each flag below can turn off one of the two copies.
 */
using System;
using Photon.Deterministic;
using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="Transform2D_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentTransform2D : EntityComponentBase<Transform2D_Prototype>
{
  public Boolean AutoSetPosition = true;
  public Boolean AutoSetRotation = true;

  void OnValidate()
  {
    Refresh();
  }

  public override void Refresh()
  {
    if (AutoSetPosition)
    {
      Prototype.Position = FPMathUtils.ToFPVector2(transform.position);
    }

    if (AutoSetRotation)
    {
      Prototype.Rotation = FPMathUtils.ToFPRotation2DDegrees(transform.rotation);
    }
  }
}
