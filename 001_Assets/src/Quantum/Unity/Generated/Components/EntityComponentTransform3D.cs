/*
 * Copies the Unity transform into a Transform3D prototype as fixed point on validation or Refresh,
 * with separate flags for position and rotation.
 */
using System;
using Photon.Deterministic;
using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="Transform3D_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentTransform3D : EntityComponentBase<Transform3D_Prototype>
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
      Prototype.Position = FPMathUtils.ToFPVector3(transform.position);
    }

    if(AutoSetRotation)
    { 
      // Rotation is stored as the Euler-angle vector of the transform's rotation.
      Prototype.Rotation = FPMathUtils.ToFPVector3(transform.rotation.eulerAngles);
    }
  }
}
