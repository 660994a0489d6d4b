/*
 * Puts one CameraTarget prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCameraTarget : EntityComponentBase<Quantum.Prototypes.CameraTarget_Prototype, Quantum.Prototypes.Unity.CameraTarget_Prototype> {
}
