/*
 * Puts a single EscapeRoomGameModeManager prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentEscapeRoomGameModeManager : EntityComponentBase<Quantum.Prototypes.EscapeRoomGameModeManager_Prototype> {
}
