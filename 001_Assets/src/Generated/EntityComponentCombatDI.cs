/*
 * Puts one CombatDI prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCombatDI : EntityComponentBase<Quantum.Prototypes.CombatDI_Prototype, Quantum.Prototypes.Unity.CombatDI_Prototype> {
}
