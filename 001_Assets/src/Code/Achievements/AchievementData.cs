namespace ZenleLin.AchievementsNAS
{
    [System.Serializable]
    public class AchievementData
    {
        public string AchievementID;
        public int AchievementNumber;
        public bool IsAccoladeAchievement;
        public string AccoladeID;
        public int AccoladeThreshold;
    }
}
