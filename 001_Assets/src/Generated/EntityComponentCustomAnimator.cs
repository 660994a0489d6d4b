/*
 * Puts one CustomAnimator prototype, with a Unity-side prototype, on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCustomAnimator : EntityComponentBase<Quantum.Prototypes.CustomAnimator_Prototype, Quantum.Prototypes.Unity.CustomAnimator_Prototype> {
}
