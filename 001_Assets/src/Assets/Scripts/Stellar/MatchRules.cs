using System;

namespace Quantum
{
    [Serializable]
    public class MatchRules
    {
        public HashString GameMode;
        public int RoundsAmount;
    }
}
