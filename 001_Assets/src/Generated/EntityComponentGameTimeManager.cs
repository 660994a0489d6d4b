/*
 * Puts a single GameTimeManager prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentGameTimeManager : EntityComponentBase<Quantum.Prototypes.GameTimeManager_Prototype> {
}
