/*
 * Puts a single DynamicStageElement prototype on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentDynamicStageElement : EntityComponentBase<Quantum.Prototypes.DynamicStageElement_Prototype> {
}
