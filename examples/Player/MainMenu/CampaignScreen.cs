// The campaign menu ("CampaignMenu", from the local hub), added to the "MainMenu" scene: the acts' options and the
// chapters' options (their navigators), the difficulty icons, the chapter's best time, rank and title, and the footer's
// bumper buttons; CampaignData's acts and chapters, with the chapters' pictures (blank) that the menu loads; and the
// chapters' cutscenes ("CampaignCutscene", before and after a chapter), with their panels' pictures (blank).
using System.Linq;
using Player.Campaign;
using Player.Match;
using Player.Start;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player.Menus
{
    public static class CampaignScreen
    {
        public const int ActOptions = 2;
        public const int ChapterOptions = 7;

        public static void Register()
        {
            foreach (CampaignActData act in Scenes.Data<CampaignData>("CampaignData").Acts)
            {
                foreach (CampaignChapterData chapter in act.Chapters)
                {
                    EngineHost.RegisterAsset(chapter.SpriteReference.AssetGUID, () => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero));
                }
            }
            CampaignCutscenesData cutscenes = Scenes.Data<CampaignCutscenesData>("CampaignCutscenesData");
            foreach (CampaignCutscene cutscene in cutscenes.StartCutscenes.Concat(cutscenes.EndCutscenes))
            {
                foreach (Panel panel in cutscene.Panels)
                {
                    EngineHost.RegisterAsset(panel.SpriteReference.AssetGUID, () => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero));
                }
            }
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                CampaignMenu menu = MainMenuScene.Screen<CampaignMenu>("CampaignMenu", MainMenuScene.Screens(root));
                Transform panel = menu.GetPanel().transform;
                menu.CampaignData = Scenes.Data<CampaignData>("CampaignData");
                menu.PanelAnimator = menu.With<Animator>();
                menu.DifficultyContainerAnimator = Build.Add<Animator>("DifficultyContainer", panel);
                menu.DifficultyTooltipAnimator = Build.Add<Animator>("DifficultyTooltip", panel);
                menu.TooltipDifficultyText = Build.Text("TooltipDifficultyText", menu.DifficultyTooltipAnimator.transform);
                for (int i = 0; i < 4; i++)
                {
                    menu.DifficultyIcons.Add(Build.Image("DifficultyIcon" + i, menu.DifficultyContainerAnimator.transform));
                    menu.DifficultyIconAnimators.Add(menu.DifficultyIcons[i].With<Animator>());
                }
                menu.PlayerHighlights = Parts.Highlights("PlayerHighlights", panel, 1);
                menu.ActTitle = Build.Text("ActTitle", panel);
                menu.SelectedActImage = Build.Image("SelectedActImage", panel);
                menu.LeftButton = FooterButton("LeftButton", panel);
                menu.RightButton = FooterButton("RightButton", panel);

                menu.Navigator = Build.Navigator("Acts", panel, UINavigator.NavigationStyles.Horizontal);
                for (int i = 0; i < ActOptions; i++)
                {
                    int act = i;
                    CampaignActOption option = Build.Element<CampaignActOption>("Act" + i, menu.Navigator, () => menu.OnActSelected(act));
                    option.ActNameText = Build.Text("ActName", option.transform);
                    option.ActNameShadowText = Build.Text("ActNameShadow", option.transform);
                    option.ActDescriptionText = Build.Text("ActDescription", option.transform);
                    option.ActImage = Build.Image("ActImage", option.transform);
                    option.HighlightRef = option.GetComponent<RectTransform>();
                    option.LockedIcon = Build.Object("LockedIcon", option.transform, false);
                    option.GrayOutEffect = Build.Object("GrayOutEffect", option.transform, false);
                    option.CompletedIcon = Build.Object("CompletedIcon", option.transform, false);
                    menu.ActOptions.Add(option);
                }

                menu.ChapterPanel = Build.Object("ChapterPanel", panel, false);
                Transform chapters = menu.ChapterPanel.transform;
                menu.ChapterTitle = Build.Text("ChapterTitle", chapters);
                menu.HoveredChapterImage = Build.Image("HoveredChapterImage", chapters);
                menu.LockedChapterObject = Build.Object("LockedChapter", chapters, false);
                menu.BestTimeObject = Build.Object("BestTime", chapters, false);
                menu.BestTimeText = Build.Text("BestTimeText", menu.BestTimeObject.transform);
                menu.ChapterRank = Build.Image("ChapterRank", menu.BestTimeObject.transform);
                menu.ChapterNavigator = Build.Navigator("Chapters", chapters, UINavigator.NavigationStyles.Horizontal);
                for (int i = 0; i < ChapterOptions; i++)
                {
                    int chapter = i;
                    CampaignChapterOption option = Build.Element<CampaignChapterOption>("Chapter" + i, menu.ChapterNavigator, () => menu.OnChapterSelected(chapter));
                    option.ChapterOptionAnimator = option.Animator;
                    option.DisableNavigationOnSelection = false; // a locked chapter only plays its "Locked" animation
                    option.ChapterImage = Build.Image("ChapterImage", option.transform);
                    option.HighlightRef = option.GetComponent<RectTransform>();
                    option.Locked = Build.Object("Locked", option.transform, false);
                    menu.ChapterOptions.Add(option);
                }
                Parts.Log(root).Watched.AddRange(new TMP_Text[] { menu.ChapterTitle, menu.BestTimeText });
                Cutscene(root);
            });
        }

        /// <summary>The chapters' cutscenes ("CampaignCutscene"): the panels' pictures, the act's title, the screen text,
        /// the characters' text box, the skip bar and the pause menu; its texts are printed ("[campaign] …").</summary>
        private static void Cutscene(GameObject root)
        {
            CampaignCutscenesMediaHUD cutscene = MainMenuScene.Screen<CampaignCutscenesMediaHUD>("CampaignCutscene", MainMenuScene.Screens(root));
            Transform panel = cutscene.GetPanel().transform;
            cutscene.data = Scenes.Data<CampaignCutscenesData>("CampaignCutscenesData");
            cutscene.CampaignData = Scenes.Data<CampaignData>("CampaignData");
            cutscene.PanelAnimator = Build.Ui<Animator>("Panels", panel);
            cutscene.Background1 = Build.Image("Background1", cutscene.PanelAnimator.transform);
            cutscene.Background2 = Build.Image("Background2", cutscene.PanelAnimator.transform);
            cutscene.SwipeOutPositionLeft = Build.Ui<RectTransform>("SwipeOutPositionLeft", panel);
            cutscene.ActTitleText = Build.Text("ActTitle", panel);
            cutscene.ScreenTextAnimator = Build.Ui<Animator>("ScreenTextAnimator", panel);
            cutscene.ScreenText = Build.Text("ScreenText", cutscene.ScreenTextAnimator.transform);
            cutscene.DialogueBox = CampaignModes.TextBox(panel);
            cutscene.CancelHoldBar = CampaignModes.HoldBar(panel);
            cutscene.PauseMenu = MatchHud.PauseMenu(cutscene.gameObject, cutscene.transform);
            CampaignModes.Log(cutscene, "[campaign] ", cutscene.ScreenText, cutscene.DialogueBox.CharacterNameText, cutscene.DialogueBox.DialogueText);
        }

        /// <summary>A footer button: its icon and text (all that ScreenFooterButton.Initialize sets).</summary>
        public static ScreenFooterButton FooterButton(string name, Transform parent)
        {
            ScreenFooterButton button = Build.Ui<ScreenFooterButton>(name, parent);
            button.ButtonIcon = Build.Image("Icon", button.transform);
            button.ButtonText = Build.Text("Text", button.transform);
            return button;
        }
    }
}
