namespace Quantum
{
    public enum GameplayAnnouncerVOEvent
    {
        GenericMidMatchComment
    }
}
