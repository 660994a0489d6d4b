/*
 * Puts a single CharacterController2D prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCharacterController2D : EntityComponentBase<Quantum.Prototypes.CharacterController2D_Prototype> {
}
