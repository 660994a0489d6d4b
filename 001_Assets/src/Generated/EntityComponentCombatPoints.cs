/*
 * Puts a single CombatPoints prototype on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCombatPoints : EntityComponentBase<Quantum.Prototypes.CombatPoints_Prototype> {
}
