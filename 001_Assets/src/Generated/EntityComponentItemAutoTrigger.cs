/*
 * Puts one ItemAutoTrigger prototype on a GameObject, paired with its Unity-side prototype type.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentItemAutoTrigger : EntityComponentBase<Quantum.Prototypes.ItemAutoTrigger_Prototype, Quantum.Prototypes.Unity.ItemAutoTrigger_Prototype> {
}
