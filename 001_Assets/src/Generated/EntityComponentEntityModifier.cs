/*
 * Puts one EntityModifier prototype on a GameObject, paired with its Unity-side prototype type.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentEntityModifier : EntityComponentBase<Quantum.Prototypes.EntityModifier_Prototype, Quantum.Prototypes.Unity.EntityModifier_Prototype> {
}
