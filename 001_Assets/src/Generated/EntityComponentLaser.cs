/*
 * Puts a single Laser prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentLaser : EntityComponentBase<Quantum.Prototypes.Laser_Prototype> {
}
