using Photon.Deterministic;

namespace Quantum
{
    /// <summary>
    /// Stops the match that can't go on (too few players left in the room).
    /// </summary>
    public class CommandStopMatch : DeterministicCommand
    {
    }
}
