/*
 * Puts a single InitialWaitTimer prototype on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentInitialWaitTimer : EntityComponentBase<Quantum.Prototypes.InitialWaitTimer_Prototype> {
}
