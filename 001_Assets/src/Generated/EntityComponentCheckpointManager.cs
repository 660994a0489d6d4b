/*
 * Puts one CheckpointManager prototype on a GameObject, paired with its Unity-side prototype type.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCheckpointManager : EntityComponentBase<Quantum.Prototypes.CheckpointManager_Prototype, Quantum.Prototypes.Unity.CheckpointManager_Prototype> {
}
