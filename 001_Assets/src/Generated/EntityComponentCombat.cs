/*
 * Puts one Combat prototype, with a Unity-side prototype, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCombat : EntityComponentBase<Quantum.Prototypes.Combat_Prototype, Quantum.Prototypes.Unity.Combat_Prototype> {
}
