/*
 * Keeps a 2D joints prototype's distance limits in step with the scene. Editor validation and
 * Refresh run the same pass, which measures auto-configured joints from current transforms and
 * caps every minimum at its maximum.
 */
using Photon.Deterministic;
using Quantum;
using Quantum.Physics2D;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;
using UnityEngine;

/// <summary>
/// An Entity Component for <see cref="PhysicsJoints2D_Prototype"/>.
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(EntityPrototype))]
public class EntityComponentPhysicsJoints2D : EntityComponentBase<Quantum.Prototypes.PhysicsJoints2D_Prototype, Quantum.Prototypes.Unity.PhysicsJoints2D_Prototype>
{
  void OnValidate()
  {
    AutoConfigureDistance();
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
      if (jointConfig.AutoConfigureDistance == true && jointConfig.JointType != JointType.None)
      {
        // Anchor A is this entity's world anchor: the local anchor turned by this transform's
        // rotation, then offset by its position.
        FPVector2 anchorPointA = FPMathUtils.ToFPVector2(transform.position) + FPVector2.Rotate(jointConfig.Anchor, FPMathUtils.ToFPRotation2D(transform.rotation));
        FPVector2 anchorPointB = jointConfig.ConnectedAnchor;

        // Without a connected entity, ConnectedAnchor is used unchanged as a world point.
        if (jointConfig.ConnectedEntity != null)
        {
          Transform connectedTransform = jointConfig.ConnectedEntity.transform;
          anchorPointB = FPVector2.Rotate(anchorPointB, FPMathUtils.ToFPRotation2D(connectedTransform.rotation));
          anchorPointB += FPMathUtils.ToFPVector2(connectedTransform.position);
        }

        // Pins the limits to the measured length. For example, anchor A at (0,0) and anchor B at
        // (3,4) give 5 for Distance, MinDistance and MaxDistance.
        jointConfig.Distance = FPVector2.Distance(anchorPointA, anchorPointB);
        jointConfig.MinDistance = jointConfig.Distance;
        jointConfig.MaxDistance = jointConfig.Distance;
      }

      // Runs for every config, auto or not, so a minimum of 4 with a maximum of 2 becomes 2.
      if(jointConfig.MinDistance > jointConfig.MaxDistance)
      {
        jointConfig.MinDistance = jointConfig.MaxDistance;
      }
    }
  }
}
