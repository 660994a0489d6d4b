/*
 * Puts one GameModeItemAutoTrigger prototype on a GameObject, paired with its Unity-side prototype
 * type.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentGameModeItemAutoTrigger : EntityComponentBase<Quantum.Prototypes.GameModeItemAutoTrigger_Prototype, Quantum.Prototypes.Unity.GameModeItemAutoTrigger_Prototype> {
}
