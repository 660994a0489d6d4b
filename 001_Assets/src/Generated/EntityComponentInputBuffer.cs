/*
 * Puts one InputBuffer prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentInputBuffer : EntityComponentBase<Quantum.Prototypes.InputBuffer_Prototype, Quantum.Prototypes.Unity.InputBuffer_Prototype> {
}
