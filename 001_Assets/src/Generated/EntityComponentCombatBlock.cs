/*
 * Puts one CombatBlock prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCombatBlock : EntityComponentBase<Quantum.Prototypes.CombatBlock_Prototype, Quantum.Prototypes.Unity.CombatBlock_Prototype> {
}
