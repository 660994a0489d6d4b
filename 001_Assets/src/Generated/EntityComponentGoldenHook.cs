/*
 * Puts one GoldenHook prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentGoldenHook : EntityComponentBase<Quantum.Prototypes.GoldenHook_Prototype, Quantum.Prototypes.Unity.GoldenHook_Prototype> {
}
