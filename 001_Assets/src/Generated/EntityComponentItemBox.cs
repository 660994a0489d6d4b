/*
 * Puts a single ItemBox prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentItemBox : EntityComponentBase<Quantum.Prototypes.ItemBox_Prototype> {
}
