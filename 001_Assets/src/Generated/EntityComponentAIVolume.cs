/*
 * Puts one AIVolume prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentAIVolume : EntityComponentBase<Quantum.Prototypes.AIVolume_Prototype, Quantum.Prototypes.Unity.AIVolume_Prototype> {
}
