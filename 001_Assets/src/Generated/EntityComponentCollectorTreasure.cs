/*
 * Puts a single CollectorTreasure prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCollectorTreasure : EntityComponentBase<Quantum.Prototypes.CollectorTreasure_Prototype> {
}
