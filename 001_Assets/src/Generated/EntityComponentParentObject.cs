/*
 * Puts one ParentObject prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentParentObject : EntityComponentBase<Quantum.Prototypes.ParentObject_Prototype, Quantum.Prototypes.Unity.ParentObject_Prototype> {
}
