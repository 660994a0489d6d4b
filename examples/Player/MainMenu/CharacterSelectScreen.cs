// The local character select ("CharacterSelect"), added to the "MainMenu" scene: one selector for each local player
// (StellarData.LocalPlayerCount), each with its panel of sub menus (join with "add CPU", runner menu with a slot for
// each character and one for random, CPU difficulty, ready), its costume selector, character spawner and world
// background; the start banner, the player highlights and the cancel hold bar; and the main menu's street texts.
using System.Collections.Generic;
using Player.Start;
using UnityEngine;
using UnityEngine.UI;

namespace Player.Menus
{
    public static class CharacterSelectScreen
    {
        public const int Selectors = 4;
        public const int RunnerSlots = 4;
        public const int CPUDifficulties = 4;

        public static void Register()
        {
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                global::MainMenu mainMenu = root.GetComponent<global::MainMenu>();
                mainMenu.CharacterSelectStreetTexts = StreetTexts("CharacterSelectStreetTexts", root.transform);
                mainMenu.LevelSelectStreetTexts = StreetTexts("LevelSelectStreetTexts", root.transform);
                BuildScreen(MainMenuScene.Screen<CharacterSelect>("CharacterSelect", MainMenuScene.Screens(root), "FromHub", "FromLevelSelect"));
            });
        }

        private static MainMenuStreetTexts StreetTexts(string name, Transform parent)
        {
            MainMenuStreetTexts texts = Player.Build.Ui<MainMenuStreetTexts>(name, parent);
            texts.Animator = texts.With<Animator>();
            texts.AutoRebuild = texts.With<RectTransformAutoRebuild>();
            texts.Texts.Add(Player.Build.Text("Text", texts.transform));
            return texts;
        }

        private static void BuildScreen(CharacterSelect screen)
        {
            Transform panel = screen.GetPanel().transform;
            screen.StartBanner = Player.Build.Object("StartBanner", panel, false);
            screen.startText = Player.Build.Text("StartText", screen.StartBanner.transform, "Press start");
            screen.startTextShadow = Player.Build.Text("StartTextShadow", screen.StartBanner.transform);
            screen.startGroup = screen.StartBanner.AddComponent<RectTransform>();
            BuildSelectors(screen, Selectors);
            Player.DebugTools.DebugToolsContents.LocalPlay8Characters(screen);
        }

        /// <summary>What every character select holds: the player highlights, the cancel hold bar, the skin change prompt
        /// and the selectors manager with the given number of selectors and their panels.</summary>
        public static void BuildSelectors(CharacterSelectBase screen, int selectors)
        {
            Transform panel = screen.GetPanel().transform;
            screen.PlayerHighlights = Parts.Highlights("PlayerHighlights", panel, selectors);
            screen.CancelHoldBar = Player.Build.Ui<CancelHoldBar>("CancelHoldBar", panel);
            screen.CancelHoldBar.Animator = screen.CancelHoldBar.With<Animator>();
            screen.CancelHoldBar.HoldBar = Player.Build.Image("HoldBar", screen.CancelHoldBar.transform);
            screen.SkinChangePrompt = Player.Build.Object("SkinChangePrompt", panel, false);
            screen.SelectorsManager = Player.Build.Add<CharactersSelectorsManager>("SelectorsManager", screen.transform);

            Transform panels = Player.Build.Ui<RectTransform>("CharacterPanels", panel);
            List<CharacterSelectPanel> characterPanels = new List<CharacterSelectPanel>();
            for (int i = 0; i < selectors; i++)
            {
                CharacterSelector selector = Selector(i, panel, panels);
                screen.SelectorsManager.Selectors.Add(selector);
                characterPanels.Add(selector.Panel);
            }
            foreach (CharacterSelectPanel characterPanel in characterPanels)
            {
                characterPanel.GetComponentInChildren<CharacterSelectReadyMenu>(true).CharacterPanels = characterPanels.ToArray();
            }
        }

        private static CharacterSelector Selector(int number, Transform parent, Transform panels)
        {
            CharacterSelector selector = Player.Build.Ui<CharacterSelector>("Selector" + number, parent);
            Transform root = selector.transform;
            selector.SelectorNumber = number;
            selector.PlayerNameText = Player.Build.Text("PlayerNameText", root);
            selector.PlayerMarker = Player.Build.Image("PlayerMarker", root);
            selector.CPUMarker = Player.Build.Image("CPUMarker", root);
            selector.PlayerNameBackground = Player.Build.Object("PlayerNameBackground", root);
            selector.PlayerNameBackgroundDisabled = Player.Build.Object("PlayerNameBackgroundDisabled", root);
            selector.PanelHighlightRef = Player.Build.Ui<RectTransform>("PanelHighlightRef", root);
            selector.SelectedCharacterName = Player.Build.Text("SelectedCharacterName", root);
            selector.Indicators = Player.Build.Ui<RectTransform>("Indicators", root);
            for (int i = 0; i < 2; i++)
            {
                selector.SkinIndicators.Add(Player.Build.Image("Indicator" + i, selector.Indicators).gameObject);
            }

            CharacterSelectCharacterSpawner spawner = selector.CharacterSpawner = Player.Build.Add<CharacterSelectCharacterSpawner>("CharacterSpawner" + number, root);
            spawner.CharacterInitalSpot = Player.Build.Object("CharacterInitialSpot", spawner.transform).transform;
            spawner.CharacterRunSpeed = 10f;

            CharacterSelectCostumeSelector costumes = selector.CostumeSelector = Player.Build.Ui<CharacterSelectCostumeSelector>("CostumeSelector", root);
            costumes.CostumeText = Player.Build.Text("CostumeText", costumes.transform);
            costumes.CostumeChangeVFX = Player.Build.Object("CostumeChangeVFX", costumes.transform, false);

            CharacterSelectWorldBackground background = selector.WorldBackground = Player.Build.Ui<CharacterSelectWorldBackground>("WorldBackground", root);
            background.BackgroundImage = Player.Build.Image("Background", background.transform);
            background.FloorImage = Player.Build.Image("Floor", background.transform);
            background.BackgroundUIEffect = background.BackgroundImage.With<Coffee.UIEffects.UIEffect>();
            background.FloorUIEffect = background.FloorImage.With<Coffee.UIEffects.UIEffect>();
            background.EditMenusElements = Player.Build.Object("EditMenusElements", background.transform, false);
            background.MouseButtonChangeSkin = Player.Build.Object("MouseButtonChangeSkin", background.transform, false);

            CharacterSelectPanel panel = selector.Panel = Player.Build.Ui<CharacterSelectPanel>("Panel" + number, panels);
            JoinMenu(selector, panel, panels);
            RunnerMenu(panel);
            CharacterSelectEditMenus.Build(panel);
            CPUDifficultyMenu(panel);
            ReadyMenu(panel);
            return selector;
        }

        /// <summary>A sub menu of type T shown at the given locations, inactive until then, with a navigator of the style.</summary>
        public static T SubPanel<T>(string name, CharacterSelectPanel panel, UINavigator.NavigationStyles? style, params CharacterSelectorLocation[] locations) where T : CharacterSelectSubPanel
        {
            T subPanel = Player.Build.Ui<T>(name, panel.transform, false);
            subPanel.Locations.AddRange(locations);
            if (style != null)
            {
                subPanel.UINavigator = Player.Build.Navigator("Options", subPanel.transform, style.Value);
                subPanel.UINavigator.ManualInputDevice = true;
                subPanel.UINavigator.ExtendedCalls = subPanel.UINavigator.With<UINavigatorExtendedCalls>();
            }
            panel.SubPanels.Add(subPanel);
            return subPanel;
        }

        private static void JoinMenu(CharacterSelector selector, CharacterSelectPanel panel, Transform panels)
        {
            CharacterSelectJoinMenu join = SubPanel<CharacterSelectJoinMenu>("JoinMenu", panel, null, CharacterSelectorLocation.JoinMenu);
            join.TipText = Player.Build.Text("TipText", join.transform, "Press a key to join").gameObject;
            join.JoinIcon = Player.Build.Image("JoinIcon", join.transform);
            join.CharacterPanels = panels;
            join.AddCPUButton = Player.Build.Ui<UINavigationElement>("AddCPU", join.transform);
            join.AddCPUButton.Animator = join.AddCPUButton.With<Animator>();
            join.AddCPUButton.SelectionEvent.AddListener(join.SelectAddCPU);
        }

        private static void RunnerMenu(CharacterSelectPanel panel)
        {
            CharacterSelectRunnerMenu runners = SubPanel<CharacterSelectRunnerMenu>("RunnerMenu", panel, UINavigator.NavigationStyles.Horizontal, CharacterSelectorLocation.RunnerMenu);
            runners.RunnersSlots = runners.UINavigator.transform;
            runners.MaximizeButtonIcon = Player.Build.Image("MaximizeButtonIcon", runners.transform);
            runners.RandomButtonIcon = Player.Build.Image("RandomButtonIcon", runners.transform);
            runners.HighlightedCharacterName = Player.Build.Text("HighlightedCharacterName", runners.transform);
            runners.UINavigator.CancelEvent.AddListener(runners.CancelOption);
            for (int i = 0; i < RunnerSlots; i++)
            {
                CharacterSelectPanelRunnerSlot slot = Player.Build.Element<CharacterSelectPanelRunnerSlot>("Slot" + i, runners.UINavigator);
                slot.HighlightRef = slot.GetComponent<RectTransform>();
                slot.CharacterRender = Player.Build.Image("CharacterRender", slot.transform);
                slot.CharacterExperienceFill = Player.Build.Image("CharacterExperienceFill", slot.transform);
                slot.CharacterLevelContainer = Player.Build.Object("CharacterLevelContainer", slot.transform);
                slot.CharacterLevel = Player.Build.Text("CharacterLevel", slot.CharacterLevelContainer.transform);
                slot.ExperienceBar = Player.Build.Object("ExperienceBar", slot.transform);
                slot.Locked = Player.Build.Object("Locked", slot.transform, false);
            }
        }

        private static void CPUDifficultyMenu(CharacterSelectPanel panel)
        {
            CharacterSelectCPUDifficultyMenu cpu = SubPanel<CharacterSelectCPUDifficultyMenu>("CPUDifficultyMenu", panel, UINavigator.NavigationStyles.Vertical, CharacterSelectorLocation.CPUDifficulty);
            cpu.UINavigator.CancelEvent.AddListener(cpu.CancelOption);
            for (int i = 0; i < CPUDifficulties; i++)
            {
                int difficulty = i;
                Player.Build.Element<CharacterSelectPanelUINavigationElement>("Difficulty" + i, cpu.UINavigator, () => cpu.SelectDifficulty(difficulty));
            }
        }

        private static void ReadyMenu(CharacterSelectPanel panel)
        {
            CharacterSelectReadyMenu ready = SubPanel<CharacterSelectReadyMenu>("ReadyMenu", panel, UINavigator.NavigationStyles.Horizontal, CharacterSelectorLocation.ReadySelection, CharacterSelectorLocation.Ready);
            ready.ReadySelection = Player.Build.Object("ReadySelection", ready.transform);
            ready.ReadyState = Player.Build.Object("ReadyState", ready.transform, false);
            ready.CPUIcon = Player.Build.Object("CPUIcon", ready.transform, false);
            ready.CharacterLevelIcon = Player.Build.Object("CharacterLevelIcon", ready.transform, false);
            ready.CharacterLevelText = Player.Build.Text("CharacterLevelText", ready.CharacterLevelIcon.transform);
            ready.CharacterLevelTextShadow = Player.Build.Text("CharacterLevelTextShadow", ready.CharacterLevelIcon.transform);
            ready.PanelHighlightRef = Player.Build.Ui<RectTransform>("PanelHighlightRef", ready.transform);
            ready.CharacterRender = Player.Build.Image("CharacterRender", ready.transform);
            ready.CharacterRenderAnimator = ready.CharacterRender.With<Animator>();
            Player.Build.Element<CharacterSelectPanelUINavigationElement>("Ready", ready.UINavigator, ready.SelectReady);
            ready.EditButton = Player.Build.Element<CharacterSelectPanelUINavigationElement>("Edit", ready.UINavigator, ready.SelectEdit);
            ready.EditButtonLarge = Player.Build.Element<CharacterSelectPanelUINavigationElement>("EditLarge", ready.UINavigator, ready.SelectEdit);
            ready.DeleteButton = Player.Build.Element<CharacterSelectPanelUINavigationElement>("Delete", ready.UINavigator, ready.SelectDelete);
            ready.UINavigator.ExtendedCalls.RightEnabled = true;
            ready.UINavigator.ExtendedCalls.LeftEnabled = true;
            ready.UINavigator.ExtendedCalls.RightOverflowEvent.AddListener(_ => ready.RightMenuOverflow());
            ready.UINavigator.ExtendedCalls.LeftOverflowEvent.AddListener(_ => ready.LeftMenuOverflow());
        }
    }
}
