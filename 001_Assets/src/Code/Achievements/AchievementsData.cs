using System.Collections.Generic;
using UnityEngine;

namespace ZenleLin.AchievementsNAS
{
    /// <summary>Every achievement of the game, with the number the platforms know it by</summary>
    public class AchievementsData : ScriptableObject
    {
        public List<AchievementData> Achievements;
    }
}
