/*
 * Puts one EntityReferencesHandler prototype on a GameObject, paired with its Unity-side prototype
 * type.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentEntityReferencesHandler : EntityComponentBase<Quantum.Prototypes.EntityReferencesHandler_Prototype, Quantum.Prototypes.Unity.EntityReferencesHandler_Prototype> {
}
