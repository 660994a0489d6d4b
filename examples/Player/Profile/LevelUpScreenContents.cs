// The progression parts of the result screen's LevelUpScreen (the "ResultScreen" scene that the match's contents
// register): the experience gained, the player's and the character's level bars (level, experience, the reward the
// level unlocks), the experience events, the rewards button with its count, the ranked data and rank-up popup, the
// timer and the footer's arrows, and the strings they format (the "Progression" table). The result screen's log prints the experience gained, the levels and the rewards
// count (as "[results] name: text").
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

namespace Player.Profile
{
    public static class LevelUpScreenContents
    {
        /// <summary>Experience events the screen lists at most.</summary>
        private const int EventCount = 4;

        private const string Table = "Progression";

        public static void Register()
        {
            LocalizationSettings.RegisterStringTable("en", Table, new Dictionary<string, string>
            {
                { "GainedExperience", "+{0} XP" }, { "ExperienceFormat", "{0} XP x{1}" }, { "RankFormat", "{0}/{1}" },
                { "ExperiencePoints", "{0}/{1} XP" }, { "ExperienceGained", "+{0}" }
            });
            Scenes.Extend("ResultScreen", root =>
            {
                LevelUpScreen screen = root.GetComponentInChildren<LevelUpScreen>(true);
                Transform parent = screen.transform;
                screen.Animator = screen.With<Animator>();
                screen.GainedExperienceString = new LocalizedString(Table, "GainedExperience");
                screen.ExperienceFormat = new LocalizedString(Table, "ExperienceFormat");
                screen.RankFormat = new LocalizedString(Table, "RankFormat");
                screen.ExperienceGained = Build.Text("ExperienceGained", parent);
                screen.ExperienceGainedShadow = Build.Text("ExperienceGainedShadow", parent);
                screen.TimerSegment = Build.Object("TimerSegment", parent, false);
                screen.Timer = Build.Text("Timer", screen.TimerSegment.transform);
                screen.Arrows = Build.Object("Arrows", parent);
                screen.RewardsButton = Build.Object("RewardsButton", parent, false);
                screen.RewardsCountText = Build.Text("RewardsCountText", screen.RewardsButton.transform);
                screen.RestartButton = Build.Object("RestartButton", parent, false);
                screen.RewardUnlockedPopup = Build.Ui<RewardUnlockedPopup>("RewardUnlockedPopup", parent, false);

                screen.RankedData = Build.Object("RankedData", parent, false);
                Transform ranked = screen.RankedData.transform;
                screen.RankGained = Build.Text("RankGained", ranked);
                screen.PointsText = Build.Text("PointsText", ranked);
                screen.LeagueName = Build.Text("LeagueName", ranked);
                screen.RankImage = Build.Image("RankImage", ranked);
                screen.NewRatingMeter = Build.Image("NewRatingMeter", ranked);
                screen.RatingMeter = Build.Image("RatingMeter", ranked);
                screen.RankUpPopup = Build.Ui<RankUpPopup>("RankUpPopup", parent, false);
                screen.RankUpPopup.RankUpAnimator = screen.RankUpPopup.With<Animator>();
                screen.RankUpPopup.RankUpImage = Build.Image("RankUpImage", screen.RankUpPopup.transform);
                screen.RankUpPopup.LeagueTitles.Add(Build.Text("LeagueTitle", screen.RankUpPopup.transform));

                screen.ProfileTexts = Build.Ui<CanvasGroup>("ProfileTexts", parent);
                screen.HeaderTexts = Build.Ui<RectTransformAutoRebuild>("HeaderTexts", screen.ProfileTexts.transform);
                screen.PlayerLevelBar = LevelBar("PlayerLevelBar", screen.ProfileTexts.transform);
                screen.CharacterLevelBar = LevelBar("CharacterLevelBar", screen.ProfileTexts.transform);
                screen.CharacterSpot = Build.Object("CharacterSpot", parent).transform;
                screen.GestureCamera = Build.Add<Camera>("GestureCamera", parent);

                Transform events = Build.Object("Events", parent).transform;
                screen.EventTitle = Build.Text("EventTitle", events);
                screen.EventDescription = Build.Text("EventDescription", events);
                screen.EventValue = Build.Text("EventValue", events);
                screen.EventNavigation = Build.Navigator("EventList", events);
                for (int i = 0; i < EventCount; i++)
                {
                    ExperienceEventButton button = Build.Element<ExperienceEventButton>("Event" + i, screen.EventNavigation);
                    button.EventTitle = Build.Text("Title", button.transform);
                    button.EventCount = Build.Text("Count", button.transform);
                    screen.ExperienceEventButtons.Add(button);
                }
                screen.ScrollArrows = Build.Object("ScrollArrows", events);
                screen.Rebuild = Build.Ui<RectTransformAutoRebuild>("Rebuild", events);

                TextLog log = root.AddComponent<TextLog>();
                log.Prefix = "[results] ";
                log.Watched.AddRange(new[] { screen.ExperienceGained, screen.PlayerLevelBar.Level, screen.PlayerLevelBar.ExperiencePoints, screen.RewardsCountText, screen.LeagueName, screen.RankUpPopup.LeagueTitles[0] });
            });
        }

        /// <summary>A level bar: the level's icon and number, the reward's icon, the fill and the experience texts.</summary>
        private static LevelUpExperienceBar LevelBar(string name, Transform parent)
        {
            LevelUpExperienceBar bar = Build.Ui<LevelUpExperienceBar>(name, parent);
            Transform root = bar.transform;
            bar.Animator = bar.With<Animator>();
            bar.LevelIcon = Build.Image("LevelIcon", root);
            bar.UnlockIcon = Build.Image("UnlockIcon", root);
            bar.LevelBar = Build.Image("LevelBar", root);
            bar.Level = Build.Text(name + "Level", root);
            bar.ExperienceGained = Build.Text(name + "ExperienceGained", root);
            bar.ExperiencePoints = Build.Text(name + "ExperiencePoints", root);
            bar.ExperiencePointsString = new LocalizedString(Table, "ExperiencePoints");
            bar.ExperienceGainedString = new LocalizedString(Table, "ExperienceGained");
            return bar;
        }
    }
}
