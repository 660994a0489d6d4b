/*
 * Puts a single CombatStamina prototype on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCombatStamina : EntityComponentBase<Quantum.Prototypes.CombatStamina_Prototype> {
}
