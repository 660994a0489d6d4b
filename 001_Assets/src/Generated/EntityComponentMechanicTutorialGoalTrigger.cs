/*
 * Puts a single MechanicTutorialGoalTrigger prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentMechanicTutorialGoalTrigger : EntityComponentBase<Quantum.Prototypes.MechanicTutorialGoalTrigger_Prototype> {
}
