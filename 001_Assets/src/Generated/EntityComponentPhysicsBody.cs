/*
 * Puts one PhysicsBody prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentPhysicsBody : EntityComponentBase<Quantum.Prototypes.PhysicsBody_Prototype, Quantum.Prototypes.Unity.PhysicsBody_Prototype> {
}
