/*
 * Puts one Checkpoint prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCheckpoint : EntityComponentBase<Quantum.Prototypes.Checkpoint_Prototype, Quantum.Prototypes.Unity.Checkpoint_Prototype> {
}
