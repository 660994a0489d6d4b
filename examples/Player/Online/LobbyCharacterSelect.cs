// The online character select ("CharacterSelectOnline"), added to the "MainMenu" scene: the local player's selector
// (the local character select's, from Player.Menus.CharacterSelectScreen, whose sub menus set the player's room
// properties online), a badge for each other player of the room, a CPU or the waiting tip, the players-ready count,
// the private lobby's code with its toggle, the CPU settings, the invite button, the chat prompt and the timer. The log
// prints the badges' names, the ready count and the code.
using System.Reflection;
using Player.Menus;
using Player.Start;
using UnityEngine;
using UnityEngine.UI;

namespace Player.Online
{
    public static class LobbyCharacterSelect
    {
        public const int Badges = 7;

        public static void Register()
        {
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                CharacterSelectOnline screen = MainMenuScene.Screen<CharacterSelectOnline>("CharacterSelectOnline", MainMenuScene.Screens(root));
                Transform panel = screen.GetPanel().transform;
                Parts.MenuLog log = Parts.Log(root);
                screen.RequiredPlayersTipString = LobbyScreens.Text("Waiting for players");
                screen.CPUPrefixString = LobbyScreens.Text("CPU");
                screen.PlayersReadyFormat = LobbyScreens.Text("{0}/{1}");
                screen.PlayerHighlights = Parts.Highlights("PlayerHighlights", panel, 1);
                screen.CancelHoldBar = Build.Ui<CancelHoldBar>("CancelHoldBar", panel);
                screen.CancelHoldBar.Animator = screen.CancelHoldBar.With<Animator>();
                screen.CancelHoldBar.HoldBar = Build.Image("HoldBar", screen.CancelHoldBar.transform);
                screen.SkinChangePrompt = Build.Object("SkinChangePrompt", panel, false);
                screen.SelectorsManager = Build.Add<CharactersSelectorsManager>("SelectorsManager", screen.transform);
                Transform panels = Build.Ui<RectTransform>("CharacterPanels", panel);
                MethodInfo selector = typeof(CharacterSelectScreen).GetMethod("Selector", BindingFlags.NonPublic | BindingFlags.Static);
                CharacterSelector local = (CharacterSelector)selector.Invoke(null, new object[] { 0, panel, panels });
                local.Panel.GetComponentInChildren<CharacterSelectReadyMenu>(true).CharacterPanels = new[] { local.Panel };
                screen.SelectorsManager.Selectors.Add(local);

                screen.PlayersReady = Build.Text("PlayersReady", panel);
                screen.PasswordToggle = Build.Object("PasswordToggle", panel, false);
                screen.PasswordText = Build.Text("Code", screen.PasswordToggle.transform);
                screen.InviteButton = Build.Ui<RectTransformAutoRebuild>("InviteButton", panel).gameObject;
                screen.ChatPrompt = Build.Object("ChatPrompt", panel);
                Build.Image("Background", Build.Object("Prompt", screen.ChatPrompt.transform).transform);
                screen.CPUsContainer = Build.Object("CPUs", panel, false);
                screen.CPUsDifficultyBackground = Build.Image("CPUsDifficultyBackground", screen.CPUsContainer.transform);
                screen.CPUsDifficultyText = Build.Ui<TextProxy>("CPUsDifficulty", screen.CPUsContainer.transform);
                screen.Timer = Build.Object("Timer", panel, false);
                screen.TimerText = Build.Text("TimerText", screen.Timer.transform);
                screen.Xbutton = Build.Image("XButton", panel);
                screen.badgesNavigator = Build.Navigator("Badges", panel, UINavigator.NavigationStyles.Horizontal);
                screen.Badges = screen.badgesNavigator.transform;
                for (int i = 0; i < Badges; i++)
                {
                    log.Watched.Add(Badge(i, screen.badgesNavigator).PlayerNameText);
                }
                log.Watched.Add(screen.PlayersReady);
                log.Watched.Add(screen.PasswordText);
            });
        }

        private static CharacterSelectOnlineBadge Badge(int number, UINavigator navigator)
        {
            UINavigationElement element = Build.Element<UINavigationElement>("Badge" + number, navigator);
            CharacterSelectOnlineBadge badge = element.With<CharacterSelectOnlineBadge>();
            badge.gameObject.SetActive(false);
            Transform root = badge.transform;
            badge.uiNavigationElement = element;
            badge.RealPlayerContainer = Build.Object("RealPlayer", root, false);
            Transform real = badge.RealPlayerContainer.transform;
            badge.PlayerNameText = Build.Text("PlayerName", real);
            badge.PlayerNameTextShadow = Build.Text("PlayerNameShadow", real);
            badge.PlayerIconIcon = Build.Image("PlayerIcon", real);
            badge.CharacterIcon = Build.Image("CharacterIcon", real);
            badge.BadgeBackground = Build.Image("BadgeBackground", real);
            badge.CharacterBackground = Build.Image("CharacterBackground", real);
            badge.playerListOptions = Parts.PlayerOptions(root);
            badge.CPUPlayerContainer = Build.Object("CPUPlayer", root, false);
            badge.CPUPlayerName = Build.Ui<TextProxy>("CPUName", badge.CPUPlayerContainer.transform);
            badge.CPUPlayerName.Texts.Add(Build.Text("Text", badge.CPUPlayerName.transform));
            badge.CPUPlayerCharacterImage = Build.Image("CPUCharacter", badge.CPUPlayerContainer.transform);
            badge.FilledCPUPlayerContainer = Build.Object("FilledCPUPlayer", root, false);
            badge.TipContainer = Build.Object("Tip", root, false);
            badge.TipText = Build.Ui<TextProxy>("TipText", badge.TipContainer.transform);
            return badge;
        }
    }
}
