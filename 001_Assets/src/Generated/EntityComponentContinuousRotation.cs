/*
 * Puts a single ContinuousRotation prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentContinuousRotation : EntityComponentBase<Quantum.Prototypes.ContinuousRotation_Prototype> {
}
