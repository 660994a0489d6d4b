/*
 * Puts a single KinematicBody prototype on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentKinematicBody : EntityComponentBase<Quantum.Prototypes.KinematicBody_Prototype> {
}
