/*
 * Puts a single CombatDamage prototype on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCombatDamage : EntityComponentBase<Quantum.Prototypes.CombatDamage_Prototype> {
}
