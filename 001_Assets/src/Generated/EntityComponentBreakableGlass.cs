/*
 * Puts a single BreakableGlass prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentBreakableGlass : EntityComponentBase<Quantum.Prototypes.BreakableGlass_Prototype> {
}
