/*
 * Puts a single CollectorsGameModeManager prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCollectorsGameModeManager : EntityComponentBase<Quantum.Prototypes.CollectorsGameModeManager_Prototype> {
}
