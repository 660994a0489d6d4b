/*
 * Puts one PartnersManager prototype on a GameObject, paired with its Unity-side prototype type.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentPartnersManager : EntityComponentBase<Quantum.Prototypes.PartnersManager_Prototype, Quantum.Prototypes.Unity.PartnersManager_Prototype> {
}
