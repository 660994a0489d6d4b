using Photon.Deterministic;

namespace Quantum
{
    /// <summary>
    /// Removes from the match the entity of a player who left the room.
    /// </summary>
    public class CommandDeletePlayerEntity : DeterministicCommand
    {
        public EntityRef Entity;

        public override void Serialize(BitStream stream)
        {
            stream.Serialize(ref Entity.Index);
            stream.Serialize(ref Entity.Version);
        }
    }
}
