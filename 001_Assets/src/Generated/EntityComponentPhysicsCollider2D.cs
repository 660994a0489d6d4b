/*
 * Puts one PhysicsCollider2D prototype on a GameObject and can copy its shape, trigger flag and
 * layer from a Unity 2D collider. OnValidate and Refresh run the same copy, so inspector edits and
 * explicit refreshes give the same result.
 */
using System;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentPhysicsCollider2D : EntityComponentBase<Quantum.Prototypes.PhysicsCollider2D_Prototype> {
  /// <summary>
  /// The inspector accepts only a BoxCollider2D or CircleCollider2D here.
  /// </summary>
  [MultiTypeReference(new Type[] { typeof(BoxCollider2D), typeof(CircleCollider2D) })]
  public Component SourceCollider;

  /// <summary>
  /// Unity calls this after inspector changes. Trigger flag and layer are copied only when the
  /// shape copy succeeds, so a missing or unusable collider leaves all three as they were.
  /// </summary>
  private void OnValidate() {
    if (EntityPrototypeUtils.TrySetShapeConfigFromSourceCollider2D(Prototype.ShapeConfig, transform, SourceCollider)) {
      Prototype.IsTrigger = EntityPrototypeUtils.IsColliderTrigger(SourceCollider);
      Prototype.Layer = SourceCollider.gameObject.layer;
    }
  }

  /// <summary>
  /// Runs the same copy as OnValidate when the component is refreshed.
  /// </summary>
  public override void Refresh() {
    if (EntityPrototypeUtils.TrySetShapeConfigFromSourceCollider2D(Prototype.ShapeConfig, transform, SourceCollider)) {
      Prototype.IsTrigger = EntityPrototypeUtils.IsColliderTrigger(SourceCollider);
      Prototype.Layer = SourceCollider.gameObject.layer;
    }
  }
}
