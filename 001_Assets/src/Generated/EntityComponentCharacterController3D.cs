/*
 * Puts a single CharacterController3D prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCharacterController3D : EntityComponentBase<Quantum.Prototypes.CharacterController3D_Prototype> {
}
