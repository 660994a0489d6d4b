namespace Quantum
{
    public enum TargetSlot
    {
        None,
        LeftHand,
        RightHand,
        ExtraHands,
        ItemSlot,
        SyncBone
    }
}
