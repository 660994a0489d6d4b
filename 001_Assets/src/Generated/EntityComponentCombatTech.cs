/*
 * Puts one CombatTech prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCombatTech : EntityComponentBase<Quantum.Prototypes.CombatTech_Prototype, Quantum.Prototypes.Unity.CombatTech_Prototype> {
}
