/*
 * Puts a single FrameByFrame prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentFrameByFrame : EntityComponentBase<Quantum.Prototypes.FrameByFrame_Prototype> {
}
