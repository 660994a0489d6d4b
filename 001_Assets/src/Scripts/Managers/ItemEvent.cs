public enum ItemEvent
{
    RocketsHit,
    BombsHit,
    FreezeRaysHit,
    CratesHit,
    InvinciDrillsHit,
    FireBallsHit,
    ShockWavesHit,
    GoldenHooksHit
}
