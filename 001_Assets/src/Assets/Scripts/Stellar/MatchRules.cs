using System;

namespace Quantum
{
    [Serializable]
    public struct MatchRules
    {
        public HashString GameMode;
        public int RoundsAmount;
    }
}
