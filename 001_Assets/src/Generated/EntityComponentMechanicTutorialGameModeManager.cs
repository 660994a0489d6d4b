/*
 * Puts a single MechanicTutorialGameModeManager prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentMechanicTutorialGameModeManager : EntityComponentBase<Quantum.Prototypes.MechanicTutorialGameModeManager_Prototype> {
}
