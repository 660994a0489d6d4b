// The player's profile in the main menu: the header's profile sub menu (R, the header's Option2: profile, rewards and
// recent players), the rewards popup, and the "PlayerProfile" screen with its online badge, level, stats and the
// customization segment whose options (background, icon, title, trail, catch phrase) open the customization sub
// screen's lists. The main menu's log prints the badge's title, the level and experience, and the previewed option.
// The GameManager prefab gets the achievements data.
// The rewards popup prints its count, reward name and description (as "[ui] name: text").
using System.Collections.Generic;
using FMODUnity;
using Player.Start;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

namespace Player.Profile
{
    public static class ProfileScreens
    {
        /// <summary>Options a customization list shows at most (the data has fewer of each kind).</summary>
        private const int OptionCount = 6;

        private static readonly string[] Sounds = { "Equip", "Error" };

        private const string Table = "Rewards";

        public static void Register()
        {
            foreach (string sound in Sounds)
            {
                RuntimeManager.RegisterEvent("Master", "event:/Sound Effects/UI/" + sound);
            }
            // The rewards popup's kinds of reward and their descriptions (its fields KindString and KindDescription)
            LocalizationSettings.RegisterStringTable("en", Table, new Dictionary<string, string>
            {
                { "Icon", "New icon" }, { "IconDescription", "A new icon for your badge." },
                { "Title", "New title" }, { "TitleDescription", "A new title for your badge." },
                { "CatchPhrase", "New catch phrase" }, { "CatchPhraseDescription", "A new catch phrase for your runner." },
                { "Background", "New background" }, { "BackgroundDescription", "A new background for your badge." },
                { "Trail", "New trail" }, { "TrailDescription", "A new trail behind your runner." },
                { "Skin", "New costume" }, { "SkinDescription", "A new costume for your runner." }
            });
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                root.GetComponentInChildren<AchievementsManager>(true).AchievementsData = Scenes.Data<ZenleLin.AchievementsNAS.AchievementsData>("AchievementsData");
                UIManager ui = root.GetComponentInChildren<UIManager>(true);
                ui.RewardUnlockedPopup = RewardsPopup(ui.transform);
            });
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                global::MainMenu mainMenu = root.GetComponent<global::MainMenu>();
                ProfileSubMenu(mainMenu.Header);
                PlayerProfileMenu profile = PlayerProfile(MainMenuScene.Screens(root));
                Player.Menus.Parts.Log(root).Watched.AddRange(new[] { profile.OnlineBadgeElement.TitleText, profile.CurrentLevelText, profile.ExperiencePointsText, profile.CustomizationSubScreen.ItemTextPreview });
            });
        }

        private static RewardUnlockedPopup RewardsPopup(Transform parent)
        {
            RewardUnlockedPopup popup = Build.Ui<RewardUnlockedPopup>("RewardUnlockedPopup", parent, false);
            Transform root = popup.transform;
            popup.Animator = MainMenuScene.UiAnimator("Animator", root);
            popup.RewardImage = Build.Image("RewardImage", root);
            popup.RewardTextShadow = Build.Text("RewardTextShadow", root);
            popup.RewardText = Build.Text("RewardText", root);
            popup.RewardCount = Build.Text("RewardCount", root);
            popup.RewardName = Build.Text("RewardName", root);
            popup.RewardDescription = Build.Text("RewardDescription", root);
            foreach (string kind in new[] { "Icon", "Title", "CatchPhrase", "Background", "Trail", "Skin" })
            {
                typeof(RewardUnlockedPopup).GetField(kind + "String").SetValue(popup, new LocalizedString(Table, kind));
                typeof(RewardUnlockedPopup).GetField(kind + "Description").SetValue(popup, new LocalizedString(Table, kind + "Description"));
            }
            popup.NextFooterButton = FooterButton("Next", root);
            popup.BackFooterButton = FooterButton("Back", root);
            popup.SkipFooterButton = FooterButton("Skip", root);
            popup.ButtonsRebuild = popup.With<RectTransformAutoRebuild>();
            popup.With<RewardClipEvent>();
            TextLog log = popup.With<TextLog>();
            log.Prefix = "[ui] ";
            log.Watched.AddRange(new[] { popup.RewardCount, popup.RewardName, popup.RewardDescription });
            return popup;
        }

        private static ScreenFooterButton FooterButton(string name, Transform parent)
        {
            ScreenFooterButton button = Build.Ui<ScreenFooterButton>(name, parent);
            button.ButtonActionAnimator = button.With<Animator>();
            button.ButtonIcon = Build.Image("Icon", button.transform);
            button.ButtonText = Build.Text("Text", button.transform);
            return button;
        }

        /// <summary>The header's profile sub menu: its navigator takes the "PlayerProfileSubMenu" input layer that the
        /// header sets when it opens.</summary>
        private static void ProfileSubMenu(MainMenuHeader header)
        {
            Transform root = header.transform;
            header.ProfileSubMenuAnimator = Build.Add<Animator>("ProfileSubMenu", root, false);
            header.ProfileSubMenuNavigator = Build.Navigator("Options", header.ProfileSubMenuAnimator.transform);
            header.ProfileSubMenuNavigator.InputLayer = "PlayerProfileSubMenu";
            Build.Element<UINavigationElement>("Profile", header.ProfileSubMenuNavigator, header.OpenPlayerProfile);
            header.RewardsButton = Build.Element<UINavigationElement>("Rewards", header.ProfileSubMenuNavigator, header.OpenRewardsPopUp);
            header.RewardsButtonAnimator = header.RewardsButton.Animator;
            header.ProfileRecentPlayerOption = Build.Element<UINavigationElement>("RecentPlayers", header.ProfileSubMenuNavigator, header.OpenRecentPlayersList);
            header.RewardsIndicator = Build.Object("RewardsIndicator", header.RewardsButton.transform, false);
            header.RewardsIndicatorText = Build.Text("RewardsIndicatorText", header.RewardsIndicator.transform);
            header.RayCastScreen = Build.Object("RayCastScreen", root, false);
            header.PlayerListButton ??= Build.Ui<UINavigationElement>("PlayerListButton", root);
        }

        private static PlayerProfileMenu PlayerProfile(Transform screens)
        {
            PlayerProfileMenu screen = MainMenuScene.Screen<PlayerProfileMenu>("PlayerProfile", screens);
            Transform panel = screen.GetPanel().transform;
            screen.AutoRebuild = screen.With<RectTransformAutoRebuild>();

            screen.OnlineBadgeElement = Badge(panel);
            Transform banner = screen.OnlineBadgeElement.transform;
            screen.CurrentLevelText = Build.Text("CurrentLevelText", banner);
            screen.ExperiencePointsText = Build.Text("ExperiencePointsText", banner);
            screen.LevelBar = Build.Image("LevelBar", banner);

            screen.CharacterRenderSegment = Segment("CharacterRenderSegment", panel, false);
            screen.CharacterRender = Build.Image("CharacterRender", screen.CharacterRenderSegment.transform);

            screen.StatSegment = Segment("StatSegment", panel, false);
            Transform stats = screen.StatSegment.transform;
            screen.MatchesWonText = Build.Text("MatchesWonText", stats);
            screen.RankedWonText = Build.Text("RankedWonText", stats);
            screen.CurrentRankIcon = Build.Image("CurrentRankIcon", stats);
            screen.MaxRankIcon = Build.Image("MaxRankIcon", stats);
            screen.MostUsedCharacterText = Build.Text("MostUsedCharacterText", stats);

            CustomizationSubScreen customization = screen.CustomizationSubScreen = Build.Ui<CustomizationSubScreen>("CustomizationSubScreen", panel, false);
            customization.PlayerProfileMenu = screen;
            customization.BigCustomizationElement = Options("BigOptions", customization.transform, customization.BigCustomizationOptions);
            customization.SmallCustomizationElement = Options("SmallOptions", customization.transform, customization.SmallCustomizationOptions);
            customization.CustomizationPreviewSegment = Segment("PreviewSegment", customization.transform, false);
            customization.ItemImagePreview = Build.Image("ItemImagePreview", customization.CustomizationPreviewSegment.transform);
            customization.ItemTextPreview = Build.Text("ItemTextPreview", customization.CustomizationPreviewSegment.transform);
            customization.PreviewIconSelect = Build.Image("PreviewIconSelect", customization.CustomizationPreviewSegment.transform);

            screen.CustomizationSegment = Segment("CustomizationSegment", panel, true);
            UINavigator kinds = screen.CustomizationSegment.Navigator;
            Build.Element<UINavigationElement>("Background", kinds, customization.EditBackgroundOption);
            Build.Element<UINavigationElement>("Icon", kinds, customization.EditIconOption);
            Build.Element<UINavigationElement>("Title", kinds, customization.EditTitleOption);
            Build.Element<UINavigationElement>("Trail", kinds, customization.EditTrailOption);
            Build.Element<UINavigationElement>("CatchPhrase", kinds, customization.EditCatchPhraseOption);
            return screen;
        }

        /// <summary>The online badge: name and title (with their shadows), background and icon.</summary>
        private static OnlineBadgeElement Badge(Transform parent)
        {
            OnlineBadgeElement badge = Build.Ui<OnlineBadgeElement>("OnlineBadge", parent);
            Transform root = badge.transform;
            badge.Background = Build.Image("Background", root);
            badge.PlayerIcon = Build.Image("PlayerIcon", root);
            badge.PlayerNameText = Build.Text("PlayerNameText", root);
            badge.PlayerNameTextShadow = Build.Text("PlayerNameTextShadow", root);
            badge.TitleText = Build.Text("TitleText", root);
            badge.TitleTextShadow = Build.Text("TitleTextShadow", root);
            return badge;
        }

        /// <summary>A profile segment (inactive until shown), with a navigator of its options when asked.</summary>
        private static PlayerProfileElement Segment(string name, Transform parent, bool navigator)
        {
            PlayerProfileElement segment = Build.Ui<PlayerProfileElement>(name, parent, false);
            segment.Animator = segment.With<Animator>();
            if (navigator)
            {
                segment.Navigator = Build.Navigator("Options", segment.transform);
            }
            return segment;
        }

        /// <summary>A segment with a list of customization options; choosing one keeps the list navigable. An option's
        /// text and image show once the list fills it.</summary>
        private static PlayerProfileElement Options(string name, Transform parent, System.Collections.Generic.List<CustomizationOption> options)
        {
            PlayerProfileElement segment = Segment(name, parent, true);
            for (int i = 0; i < OptionCount; i++)
            {
                CustomizationOption option = Build.Element<CustomizationOption>("Option" + i, segment.Navigator);
                option.DisableNavigationOnSelection = false;
                option.ButtonText = Build.Text("Text", option.transform);
                option.ButtonText.gameObject.SetActive(false);
                option.ButtonImage = Build.Image("Image", option.transform);
                option.ButtonImage.gameObject.SetActive(false);
                option.GrayOutEffect = Build.Object("GrayOut", option.transform, false);
                options.Add(option);
            }
            return segment;
        }

        /// <summary>The event of the rewards popup's NextReward and PreviousReward clips, which the stand-in's Animator
        /// does not play: the popup shows the reward that it stepped to.</summary>
        public class RewardClipEvent : MonoBehaviour
        {
            private void LateUpdate()
            {
                RewardUnlockedPopup popup = GetComponent<RewardUnlockedPopup>();
                Animator animator = popup.Animator.Animator;
                if (animator.GetBool("NextReward") || animator.GetBool("PreviousReward"))
                {
                    animator.ResetTrigger("NextReward");
                    animator.ResetTrigger("PreviousReward");
                    popup.ShowReward();
                }
            }
        }
    }
}
