/*
 * Puts a single Blastzone prototype on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentBlastzone : EntityComponentBase<Quantum.Prototypes.Blastzone_Prototype> {
}
