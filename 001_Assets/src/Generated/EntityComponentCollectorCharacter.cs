/*
 * Puts one CollectorCharacter prototype on a GameObject, paired with its Unity-side prototype
 * type.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCollectorCharacter : EntityComponentBase<Quantum.Prototypes.CollectorCharacter_Prototype, Quantum.Prototypes.Unity.CollectorCharacter_Prototype> {
}
