/*
 * Puts a single EnergyBar prototype on a GameObject.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentEnergyBar : EntityComponentBase<Quantum.Prototypes.EnergyBar_Prototype> {
}
