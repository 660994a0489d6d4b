namespace Quantum
{
    public enum GameplayCharacterVOEvent
    {
        END_OF_ROUND,
        MATCH_VICTORY,
        TUMBLE,
        TRIP,
        ENTER_SUPERSPEED,
        JUMP,
        PICKUP_ITEM,
        FROZEN,
        BURNT,
        TAUNT,
        IDLE_ALT
    }
}
