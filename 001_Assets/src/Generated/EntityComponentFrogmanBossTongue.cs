/*
 * Puts one FrogmanBossTongue prototype on a GameObject, paired with its Unity-side prototype type.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentFrogmanBossTongue : EntityComponentBase<Quantum.Prototypes.FrogmanBossTongue_Prototype, Quantum.Prototypes.Unity.FrogmanBossTongue_Prototype> {
}
