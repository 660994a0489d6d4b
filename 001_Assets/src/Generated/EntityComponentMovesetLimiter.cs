/*
 * Puts a single MovesetLimiter prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentMovesetLimiter : EntityComponentBase<Quantum.Prototypes.MovesetLimiter_Prototype> {
}
