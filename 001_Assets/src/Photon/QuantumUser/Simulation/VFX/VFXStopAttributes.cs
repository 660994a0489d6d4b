namespace Quantum
{
    /// <summary>
    /// How an effect stops: its particles, its object, and whether it stays where it ended
    /// </summary>
    [System.Serializable]
    public struct VFXStopAttributes
    {
        public QBoolean StopParticles;
        public QBoolean DeactivateGameObject;
        public QBoolean KeepFinalPosition;
    }
}
