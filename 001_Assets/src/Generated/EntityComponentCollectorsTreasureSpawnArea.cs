/*
 * Puts a single CollectorsTreasureSpawnArea prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCollectorsTreasureSpawnArea : EntityComponentBase<Quantum.Prototypes.CollectorsTreasureSpawnArea_Prototype> {
}
