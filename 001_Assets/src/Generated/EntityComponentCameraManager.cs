/*
 * Puts one CameraManager prototype, with a Unity-side prototype type, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCameraManager : EntityComponentBase<Quantum.Prototypes.CameraManager_Prototype, Quantum.Prototypes.Unity.CameraManager_Prototype> {
}
