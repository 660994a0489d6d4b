using System;

namespace Quantum
{
    // A character that a player or CPU brings into a match: who, in which costume, at what CPU difficulty.
    [Serializable]
    public class CharacterSpawnData
    {
        public HashString CharacterID;
        public int Costume;
        public int Difficulty;
        public bool RandomSelection;
        public int SpawnOrder;
        public int TeamIndex;
        public string Nickname;
    }
}
