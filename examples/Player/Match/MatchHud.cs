// The parts that every match HUD (SpeedRunnersMatchHUD and its kinds) holds, built under a game-mode prefab: the intro
// (countdown) and end (round winner) animations, the pause menu with its buttons, the emotes, the runners' indicators
// and the character HUDs, with the runners' HUD pictures (placeholders) that they load. The mode prefabs (GameModes.cs)
// put them together.
using System.Collections.Generic;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Player.Start;

namespace Player.Match
{
    public static class MatchHud
    {
        /// <summary>The runners' HUD pictures that the character HUDs load by their Addressables keys (CharactersDetails):
        /// blank placeholders named by the key.</summary>
        public static void Register()
        {
            foreach (CharacterDetails character in Scenes.Data<CharactersDetails>("CharactersDetails").Characters)
            {
                RegisterSprite(character.HUDShadowSprite);
                foreach (CharacterCostumeData costume in character.Costumes)
                {
                    RegisterSprite(costume.HUDSprite);
                }
            }
        }

        public static void RegisterSprite(AssetReference sprite)
        {
            if (sprite != null && sprite.RuntimeKeyIsValid())
            {
                string key = sprite.AssetGUID;
                EngineHost.RegisterAsset(key, () => Sprite(System.IO.Path.GetFileNameWithoutExtension(key)));
            }
        }

        /// <summary>A match HUD of type T with the parts that SpeedRunnersMatchHUD reads, under the mode's root.</summary>
        public static T Hud<T>(GameObject root, int characterIndicators = 4) where T : SpeedRunnersMatchHUD
        {
            T hud = Build.Ui<T>("MatchHUD", root.transform);
            Transform parent = hud.transform;
            hud.CanvasRect = (RectTransform)parent;
            hud.MatchElementsAnimator = Build.Ui<Animator>("MatchElements", parent);
            hud.CountdownAnimator = Build.Ui<Animator>("Countdown", parent);
            hud.HUDIntroAnimation = IntroAnimation(parent);
            hud.HUDEndAnimation = EndAnimation(parent);
            GameObject bubbles = Build.Object("SpeechBubbles", parent);
            GameObject bubbleContainer = Build.Object("Bubbles", bubbles.transform);
            hud.RoundSpeechBubble = SpeechBubble("RoundSpeechBubble", bubbleContainer.transform);
            hud.WinnerSpeechBubble = SpeechBubble("WinnerSpeechBubble", bubbleContainer.transform);
            hud.ChatPrompt = Build.Object("ChatPrompt", parent, false);
            hud.CharacterIndicatorsContainer = Build.Object("CharacterIndicators", parent);
            hud.DangerIndicatorsContainer = Build.Object("DangerIndicators", parent);
            for (int i = 0; i < characterIndicators; i++)
            {
                hud.CharacterIndicators.Add(CharacterIndicator("CharacterIndicator" + i, hud.CharacterIndicatorsContainer.transform));
                hud.DangerIndicators.Add(DangerIndicator("DangerIndicator" + i, hud.DangerIndicatorsContainer.transform));
            }
            hud.PauseMenu = PauseMenu(root, parent);
            hud.EmotesManager = Emotes(parent, hud.PauseMenu, hud.CanvasRect);
            ((RegularPauseMenu)hud.PauseMenu).EmotesManager = hud.EmotesManager;
            return hud;
        }

        /// <summary>Runners a match holds at most: the character HUD has a colour for each one's spawn order.</summary>
        private const int SpawnOrders = 8;

        /// <summary>A character HUD: the runner's name, icon, boost, item, medals, emote and collectors score.</summary>
        public static CharacterHUD CharacterHUD(string name, Transform parent)
        {
            CharacterHUD hud = Build.Ui<CharacterHUD>(name, parent);
            Transform root = hud.transform;
            hud.RectTransform = (RectTransform)root;
            hud.CanvasGroup = hud.With<CanvasGroup>();
            for (int i = 0; i < SpawnOrders; i++)
            {
                hud.ColorsData.Add(new CharacterHUD.CharacterColorData { ShadowColor = Color.black });
            }
            hud.NicknameText = Build.Text("Nickname", root);
            hud.NicknameShadowText = Build.Text("NicknameShadow", root);
            hud.Background = Build.Image("Background", root);
            hud.CharacterIcon = Build.Image("CharacterIcon", root);
            hud.CharacterIconShadow = Build.Image("CharacterIconShadow", root);
            hud.BoostBar = Build.Ui<CharacterBoostBar>("BoostBar", root);
            hud.BoostBar.FillBar = Build.Image("Fill", hud.BoostBar.transform);
            hud.BoostBar.Animator = hud.BoostBar.With<Animator>();
            hud.ItemsHUD = Build.Ui<CharacterItemHUD>("Item", root);
            hud.ItemsHUD.Container = Build.Object("Container", hud.ItemsHUD.transform);
            hud.ItemsHUD.ItemButtonIcon = Build.Image("ItemButtonIcon", hud.ItemsHUD.Container.transform);
            hud.ItemsHUD.ItemIcon = Build.Image("ItemIcon", hud.ItemsHUD.Container.transform);
            hud.ItemsHUD.Animator = hud.ItemsHUD.With<Animator>();
            hud.WinsContainer = Build.Object("Wins", root);
            for (int i = 0; i < 3; i++)
            {
                CharacterHUDMedalSlot medal = Build.Ui<CharacterHUDMedalSlot>("Medal" + i, hud.WinsContainer.transform);
                medal.Medal = Build.Image("Medal", medal.transform);
                hud.Medals.Add(medal);
            }
            hud.ItemContainer = Build.Object("ItemContainer", root);
            hud.CollectorsScoreContainer = Build.Object("CollectorsScore", root);
            hud.CollectorScoreText = Build.Text("CollectorScore", hud.CollectorsScoreContainer.transform);
            hud.CollectorScoreAnimator = hud.CollectorScoreText.With<Animator>();
            hud.Emote = Emote("Emote", root);
            hud.ScreenStatic = Build.Object("ScreenStatic", root, false);
            hud.Highlight = Build.Object("Highlight", root, false);
            return hud;
        }

        /// <summary>A speech bubble: the text that a runner's voice line writes in it, sized to its length.</summary>
        public static GameObject SpeechBubble(string name, Transform parent)
        {
            TextMeshProUGUI text = Build.Text(name, parent);
            text.With<AutoSizeTMPSizes>();
            return text.gameObject;
        }

        /// <summary>A player's online badge: name, title, background and icon.</summary>
        public static OnlineBadgeElement Badge(Transform parent)
        {
            OnlineBadgeElement badge = Build.Ui<OnlineBadgeElement>("OnlineBadge", parent, false);
            badge.PlayerNameText = Build.Text("PlayerName", badge.transform);
            badge.PlayerNameTextShadow = Build.Text("PlayerNameShadow", badge.transform);
            badge.TitleText = Build.Text("Title", badge.transform);
            badge.TitleTextShadow = Build.Text("TitleShadow", badge.transform);
            badge.Background = Build.Image("Background", badge.transform);
            badge.PlayerIcon = Build.Image("PlayerIcon", badge.transform);
            return badge;
        }

        /// <summary>A sprite with no art, named (the HUD shows which one it holds).</summary>
        public static Sprite Sprite(string name)
        {
            Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        private static HUDIntroAnimation IntroAnimation(Transform parent)
        {
            HUDIntroAnimation intro = Build.Ui<HUDIntroAnimation>("HUDIntroAnimation", parent);
            intro.CountdownAnimator = intro.With<Animator>();
            intro.CharactersHUDAnimator = Build.Ui<Animator>("CharactersHUD", intro.transform);
            intro.CountdownContainer = Build.Object("CountdownContainer", intro.transform);
            intro.IntroCard = Build.Image("IntroCard", intro.transform);
            intro.Top2Text = Build.Object("Top2Text", intro.transform);
            return intro;
        }

        private static HUDEndAnimation EndAnimation(Transform parent)
        {
            HUDEndAnimation end = Build.Ui<HUDEndAnimation>("HUDEndAnimation", parent, false);
            Transform root = end.transform;
            end.ColorsData.Add(new HUDEndAnimation.CharacterColorData { Medal = Sprite("Medal") });
            end.CameraBlendTime = 0.5f;
            end.WinnerBannerAnimator = end.With<Animator>();
            end.WinnerPatternAnimator = Build.Ui<Animator>("WinnerPattern", root);
            end.WinnerCharacterSpot = Build.Object("WinnerCharacterSpot", root).transform;
            end.OnlineBadge = Badge(root);
            end.StarContainer = Build.Object("Stars", root);
            for (int i = 0; i < 3; i++)
            {
                RoundWinnerBannerStar star = Build.Ui<RoundWinnerBannerStar>("Star" + i, end.StarContainer.transform);
                star.MedalImage = Build.Image("Medal", star.transform);
                star.Animator = star.With<Animator>();
                end.Stars.Add(star);
            }
            end.PlayerUsername = Build.Object("PlayerUsername", root);
            end.UsernameText = Build.Text("Username", end.PlayerUsername.transform);
            end.UsernameShadowText = Build.Text("UsernameShadow", end.PlayerUsername.transform);
            end.CatchPhraseText = Build.Text("CatchPhrase", root);
            end.CatchPhraseShadow = Build.Text("CatchPhraseShadow", root);
            end.RoundWinnerCamera = Build.Add<CinemachineVirtualCamera>("RoundWinnerCamera", root);
            return end;
        }

        private static CharacterIndicator CharacterIndicator(string name, Transform parent)
        {
            CharacterIndicator indicator = Build.Ui<CharacterIndicator>(name, parent);
            indicator.Indicator = Build.Object("Indicator", indicator.transform);
            indicator.PlayerIcon = Build.Image("PlayerIcon", indicator.Indicator.transform);
            indicator.UIWorldIndicator = indicator.With<UIWorldIndicator>();
            indicator.Animator = MainMenuScene.UiAnimator("Animator", indicator.transform);
            indicator.AliveSprite = Sprite("Alive");
            indicator.DeathSprite = Sprite("Death");
            indicator.WrongDirectionSprite = Sprite("WrongDirection");
            return indicator;
        }

        private static DangerIndicator DangerIndicator(string name, Transform parent)
        {
            DangerIndicator indicator = Build.Ui<DangerIndicator>(name, parent);
            indicator.Indicator = Build.Object("Indicator", indicator.transform);
            indicator.PlayerIcon = Build.Image("PlayerIcon", indicator.Indicator.transform);
            indicator.UIWorldIndicator = indicator.With<UIWorldIndicator>();
            indicator.Animator = MainMenuScene.UiAnimator("Animator", indicator.transform);
            return indicator;
        }

        /// <summary>The regular pause menu: its panel (the first child) with the resume, restart, exit and settings buttons,
        /// the leave-race warning, the settings, the footer and the pause camera; the buttons are wired on the mode's root.</summary>
        public static RegularPauseMenu PauseMenu(GameObject root, Transform parent)
        {
            RegularPauseMenu pause = Build.Ui<RegularPauseMenu>("PauseMenu", parent);
            pause.Animator = pause.With<Animator>();
            GameObject panel = Build.Ui<RectTransform>("Panel", pause.transform).gameObject;
            panel.SetActive(false);
            pause.NavigatorCanvasGroup = panel.AddComponent<CanvasGroup>();
            pause.UINavigator = Build.Navigator("Options", panel.transform);
            Option(root, pause.UINavigator, "Resume", pause, nameof(RegularPauseMenu.Resume));
            Option(root, pause.UINavigator, "Restart", pause, nameof(RegularPauseMenu.ShowRestartRaceWarning));
            Option(root, pause.UINavigator, "Exit", pause, nameof(RegularPauseMenu.ShowLeaveRaceWarning));
            Option(root, pause.UINavigator, "Settings", pause, nameof(RegularPauseMenu.ShowSettings));
            pause.SubMenus.Add(Warning(root, PauseSubMenuID.LeaveRaceWarning, panel.transform, pause, nameof(RegularPauseMenu.ReturnToMainMenu)));
            pause.SubMenus.Add(Warning(root, PauseSubMenuID.RestartRaceWarning, panel.transform, pause, nameof(RegularPauseMenu.Restart)));
            pause.SubMenus.Add(Settings.PauseMenuSettingsContents.SubMenu(root, panel.transform, pause));
            pause.Footer = Footer(pause.transform);
            pause.PauseCamera = Build.Add<CinemachineVirtualCamera>("PauseCamera", pause.transform);
            return pause;
        }

        /// <summary>A warning sub-menu whose "Yes" runs the action and "No" goes back to the pause menu.</summary>
        private static PauseSubMenu Warning(GameObject root, PauseSubMenuID id, Transform parent, RegularPauseMenu pause, string action)
        {
            PauseSubMenu warning = Build.Ui<PauseSubMenu>(id.ToString(), parent, false);
            warning.ID = id;
            warning.ShowAnimTrigger = "Show";
            warning.HideAnimTrigger = "Hide";
            warning.UINavigator = Build.Navigator("Options", warning.transform);
            Option(root, warning.UINavigator, "Yes", pause, action);
            Option(root, warning.UINavigator, "No", pause, nameof(RegularPauseMenu.HideSubPanel));
            return warning;
        }

        private static UINavigationElement Option(GameObject root, UINavigator navigator, string name, Object target, string method)
        {
            UINavigationElement element = Build.Element<UINavigationElement>(name, navigator);
            Build.Text("Text", element.transform, name);
            PersistentCalls.Wire(root, element, nameof(UINavigationElement.SelectionEvent), target, method);
            return element;
        }

        public static ScreenFooter Footer(Transform parent)
        {
            ScreenFooter footer = Build.Ui<ScreenFooter>("Footer", parent);
            footer.Animator = MainMenuScene.UiAnimator("Animator", footer.transform);
            footer.BackgroundAnimator = MainMenuScene.UiAnimator("Background", footer.transform);
            footer.CanvasGroup = footer.With<CanvasGroup>();
            footer.ButtonIconsParent = Build.Object("ButtonIcons", footer.transform);
            ScreenFooterButton button = Build.Ui<ScreenFooterButton>("Button", footer.ButtonIconsParent.transform);
            button.ButtonActionAnimator = button.With<Animator>();
            button.ButtonIcon = Build.Image("Icon", button.transform);
            button.ButtonText = Build.Text("Text", button.transform);
            footer.ButtonIcons.Add(button);
            footer.LoadingLabel = Build.Object("LoadingLabel", footer.transform, false);
            footer.LoadingLabelText = Build.Text("LoadingLabelText", footer.LoadingLabel.transform);
            footer.AutoRebuild = footer.With<RectTransformAutoRebuild>();
            return footer;
        }

        /// <summary>The emotes: the preview (a runner's equipped emotes, keys 1-4 once P shows it), the pool of emotes
        /// that follow the runners, and the floating ones of the winner screen.</summary>
        private static EmotesManager Emotes(Transform parent, PauseMenu pause, RectTransform hudRect)
        {
            EmotesManager emotes = Build.Ui<EmotesManager>("Emotes", parent);
            Transform root = emotes.transform;
            emotes.PauseMenu = (RegularPauseMenu)pause;
            emotes.MatchHUDRect = hudRect;
            emotes.BottomPromptsContainer = Build.Object("BottomPrompts", root);
            emotes.Background = Build.Image("Background", root);
            emotes.EmotesPreviewAnimator = MainMenuScene.UiAnimator("Preview", root);
            emotes.AnalogStickBackground = Build.Object("AnalogStickBackground", emotes.EmotesPreviewAnimator.transform);
            emotes.AnalogStick = Build.Ui<RectTransform>("AnalogStick", emotes.AnalogStickBackground.transform).gameObject;
            emotes.FloatingEmotesContainer = Build.Object("FloatingEmotes", root);
            emotes.RunnerEmotesContainer = Build.Object("RunnerEmotes", root);
            Key[] keys = { Key.Digit1, Key.Digit2, Key.Digit3, Key.Digit4 };
            for (int i = 0; i < keys.Length; i++)
            {
                GameplayEmote preview = Emote("Preview" + i, emotes.EmotesPreviewAnimator.transform);
                preview.Key = keys[i];
                emotes.PreviewEmotes.Add(preview);
                emotes.EmotePreviewAnimationList.Add("Select" + (i + 1));
                emotes.RunnerEmotes.Add(Emote("RunnerEmote" + i, emotes.RunnerEmotesContainer.transform));
                emotes.FloatingEmotes.Add(Emote("FloatingEmote" + i, emotes.FloatingEmotesContainer.transform));
                emotes.EmotesCooldownList.Add(0f);
            }
            return emotes;
        }

        /// <summary>An emote (inactive until shown): its background and sprite sheet, its animators and key icon.</summary>
        private static GameplayEmote Emote(string name, Transform parent)
        {
            GameplayEmote emote = Build.Ui<GameplayEmote>(name, parent, false);
            emote.RectTransform = (RectTransform)emote.transform;
            emote.ContainerAnimator = MainMenuScene.UiAnimator("Container", emote.transform);
            emote.EmoteGraphicAnimator = MainMenuScene.UiAnimator("Graphic", emote.transform);
            emote.EmotesGraphicData = Scenes.Data<EmotesGraphicData>("EmotesGraphicData");
            emote.ButtonIcon = Build.Object("ButtonIcon", emote.transform);
            emote.IconImage = Build.Image("Icon", emote.ButtonIcon.transform);
            emote.EmoteBackground = Build.Image("EmoteBackground", emote.transform);
            emote.EmoteSpriteSheet = Build.Image("EmoteSpriteSheet", emote.transform);
            return emote;
        }
    }
}
