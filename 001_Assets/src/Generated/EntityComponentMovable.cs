/*
 * Puts a single Movable prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentMovable : EntityComponentBase<Quantum.Prototypes.Movable_Prototype> {
}
