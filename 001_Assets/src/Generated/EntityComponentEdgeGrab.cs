/*
 * Puts one EdgeGrab prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentEdgeGrab : EntityComponentBase<Quantum.Prototypes.EdgeGrab_Prototype, Quantum.Prototypes.Unity.EdgeGrab_Prototype> {
}
