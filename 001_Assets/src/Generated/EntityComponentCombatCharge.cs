/*
 * Puts one CombatCharge prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCombatCharge : EntityComponentBase<Quantum.Prototypes.CombatCharge_Prototype, Quantum.Prototypes.Unity.CombatCharge_Prototype> {
}
