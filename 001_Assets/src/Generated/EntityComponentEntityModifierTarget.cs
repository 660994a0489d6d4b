/*
 * Puts one EntityModifierTarget prototype on a GameObject, paired with its Unity-side prototype
 * type.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentEntityModifierTarget : EntityComponentBase<Quantum.Prototypes.EntityModifierTarget_Prototype, Quantum.Prototypes.Unity.EntityModifierTarget_Prototype> {
}
