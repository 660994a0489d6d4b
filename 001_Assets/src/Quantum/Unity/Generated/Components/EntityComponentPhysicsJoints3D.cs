/*
 * Keeps a 3D joints prototype's distance limits in step with the scene. Editor validation and
 * Refresh both run this pass, which measures auto-configured joints from current transforms and
 * then caps every config's minimum at its maximum.
 */
using Photon.Deterministic;
using Quantum;
using Quantum.Physics3D;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;
using UnityEngine;

/// <summary>
/// An Entity Component for <see cref="PhysicsJoints3D_Prototype"/>.
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(EntityPrototype))]
public class EntityComponentPhysicsJoints3D : EntityComponentBase<Quantum.Prototypes.PhysicsJoints3D_Prototype, Quantum.Prototypes.Unity.PhysicsJoints3D_Prototype>
{
  void OnValidate()
  {
    this.Refresh();
  }

  public override void Refresh()
  {
    AutoConfigureDistance();
  }

  private void AutoConfigureDistance()
  {
    if (Prototype.JointConfigs == null)
      return;

    FPMathUtils.LoadLookupTables();

    foreach (var jointConfig in Prototype.JointConfigs)
    {
      if (jointConfig.AutoConfigureDistance == true && jointConfig.JointType != JointType3D.None)
      {
        // Anchor A is the local anchor rotated by this transform's quaternion, then moved to its
        // world position.
        FPVector3 anchorPointA = FPMathUtils.ToFPVector3(transform.position) + (FPMathUtils.ToFPQuaternion(transform.rotation) * jointConfig.Anchor);
        FPVector3 anchorPointB = jointConfig.ConnectedAnchor;

        // If no entity is connected, ConnectedAnchor stays as given and is read as a world point.
        if (jointConfig.ConnectedEntity != null)
        {
          Transform connectedTransform = jointConfig.ConnectedEntity.transform;
          anchorPointB = FPMathUtils.ToFPQuaternion(connectedTransform.rotation) * anchorPointB;
          anchorPointB += FPMathUtils.ToFPVector3(connectedTransform.position);
        }

        // All three limits get the same measured length, so an auto-configured joint is held at a
        // fixed distance.
        jointConfig.Distance = FPVector3.Distance(anchorPointA, anchorPointB);
        jointConfig.MinDistance = jointConfig.Distance;
        jointConfig.MaxDistance = jointConfig.Distance;
      }

      // Applies to every config, auto or not; a minimum of 4 with a maximum of 2 becomes 2.
      if (jointConfig.MinDistance > jointConfig.MaxDistance)
      {
        jointConfig.MinDistance = jointConfig.MaxDistance;
      }
    }
  }
}
