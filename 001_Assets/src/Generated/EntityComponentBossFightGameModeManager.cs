/*
 * Puts a single BossFightGameModeManager prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentBossFightGameModeManager : EntityComponentBase<Quantum.Prototypes.BossFightGameModeManager_Prototype> {
}
