/*
 * Puts a single PersistentEntity prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentPersistentEntity : EntityComponentBase<Quantum.Prototypes.PersistentEntity_Prototype> {
}
