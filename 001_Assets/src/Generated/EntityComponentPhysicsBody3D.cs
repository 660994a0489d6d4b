/*
 * Puts one PhysicsBody3D prototype on a GameObject; Unity also adds the 3D collider component it
 * requires.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(EntityComponentPhysicsCollider3D))]
public class EntityComponentPhysicsBody3D : EntityComponentBase<Quantum.Prototypes.PhysicsBody3D_Prototype> {
}
