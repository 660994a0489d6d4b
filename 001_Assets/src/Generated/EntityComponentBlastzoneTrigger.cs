/*
 * Puts one BlastzoneTrigger prototype on a GameObject, paired with its Unity-side prototype type.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentBlastzoneTrigger : EntityComponentBase<Quantum.Prototypes.BlastzoneTrigger_Prototype, Quantum.Prototypes.Unity.BlastzoneTrigger_Prototype> {
}
