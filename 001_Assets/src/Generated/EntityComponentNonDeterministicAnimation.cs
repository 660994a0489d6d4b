using Quantum;
using UnityEngine;

/// <summary>
/// Puts a single NonDeterministicAnimation prototype on a GameObject.
/// </summary>
[DisallowMultipleComponent]
public class EntityComponentNonDeterministicAnimation : EntityComponentBase<Quantum.Prototypes.NonDeterministicAnimation_Prototype> {
}
