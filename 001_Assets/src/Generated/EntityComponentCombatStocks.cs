/*
 * Puts a single CombatStocks prototype on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCombatStocks : EntityComponentBase<Quantum.Prototypes.CombatStocks_Prototype> {
}
