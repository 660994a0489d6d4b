/*
 * Puts one PhysicsCallbacks2D prototype on a GameObject; Unity also adds the 2D collider component
 * it requires.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(EntityComponentPhysicsCollider2D))]
public class EntityComponentPhysicsCallbacks2D : EntityComponentBase<Quantum.Prototypes.PhysicsCallbacks2D_Prototype> {
}
