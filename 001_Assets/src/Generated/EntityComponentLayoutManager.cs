/*
 * Puts one LayoutManager prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentLayoutManager : EntityComponentBase<Quantum.Prototypes.LayoutManager_Prototype, Quantum.Prototypes.Unity.LayoutManager_Prototype> {
}
