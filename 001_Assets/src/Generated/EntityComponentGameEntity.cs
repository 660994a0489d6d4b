/*
 * Puts one GameEntity prototype, with a Unity-side prototype, on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentGameEntity : EntityComponentBase<Quantum.Prototypes.GameEntity_Prototype, Quantum.Prototypes.Unity.GameEntity_Prototype> {
}
