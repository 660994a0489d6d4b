/*
 * Puts one Jump prototype, with a Unity-side prototype, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentJump : EntityComponentBase<Quantum.Prototypes.Jump_Prototype, Quantum.Prototypes.Unity.Jump_Prototype> {
}
