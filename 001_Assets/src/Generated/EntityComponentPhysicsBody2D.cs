/*
 * Puts one PhysicsBody2D prototype on a GameObject; Unity also adds the 2D collider component it
 * requires.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(EntityComponentPhysicsCollider2D))]
public class EntityComponentPhysicsBody2D : EntityComponentBase<Quantum.Prototypes.PhysicsBody2D_Prototype> {
}
