/*
 * Puts one DestroyEntitiesManager prototype, with a Unity-side prototype, on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentDestroyEntitiesManager : EntityComponentBase<Quantum.Prototypes.DestroyEntitiesManager_Prototype, Quantum.Prototypes.Unity.DestroyEntitiesManager_Prototype> {
}
