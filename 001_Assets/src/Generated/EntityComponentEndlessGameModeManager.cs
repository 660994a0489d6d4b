/*
 * Puts one EndlessGameModeManager prototype on a GameObject, paired with its Unity-side prototype
 * type.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentEndlessGameModeManager : EntityComponentBase<Quantum.Prototypes.EndlessGameModeManager_Prototype, Quantum.Prototypes.Unity.EndlessGameModeManager_Prototype> {
}
