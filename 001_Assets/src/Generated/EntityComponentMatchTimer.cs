/*
 * Puts a single MatchTimer prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentMatchTimer : EntityComponentBase<Quantum.Prototypes.MatchTimer_Prototype> {
}
