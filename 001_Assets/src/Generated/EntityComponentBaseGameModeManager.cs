/*
 * Puts a single BaseGameModeManager prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentBaseGameModeManager : EntityComponentBase<Quantum.Prototypes.BaseGameModeManager_Prototype> {
}
