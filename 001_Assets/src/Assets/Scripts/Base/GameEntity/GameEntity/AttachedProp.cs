using Quantum;
using UnityEngine;

/// <summary>
/// A prop of the entity held in one of a rig's slots
/// </summary>
public struct AttachedProp
{
    public int RigID;
    public EntityProp Prop;
    public TargetSlot Slot;
    public Transform SlotTransform;
}
