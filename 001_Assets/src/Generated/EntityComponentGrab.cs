/*
 * Puts one Grab prototype, with a Unity-side prototype, on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentGrab : EntityComponentBase<Quantum.Prototypes.Grab_Prototype, Quantum.Prototypes.Unity.Grab_Prototype> {
}
