/*
 * Puts a single EscapeRoomGoalTrigger prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentEscapeRoomGoalTrigger : EntityComponentBase<Quantum.Prototypes.EscapeRoomGoalTrigger_Prototype> {
}
