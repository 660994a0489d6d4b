/*
 * Puts one CombatArmor prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCombatArmor : EntityComponentBase<Quantum.Prototypes.CombatArmor_Prototype, Quantum.Prototypes.Unity.CombatArmor_Prototype> {
}
