// The betting HUD of a tournament room's spectator, added to the race mode's prefab (a tournament room's match is a
// race): the side panel (its animator, and its navigator of the round and match toggles and a container for each runner
// with its render, colour and the chips bet on it), the bet timer, the chips left, the confirm and hide buttons, the
// amount scroller's chips, and the messages of a won round or match bet. MatchOutput prints it ("[hud betting] …").
using UnityEngine;

namespace Player.Online
{
    public static class BettingHudContents
    {
        public const int Containers = 4;

        /// <summary>The chips of the amount scroller, the first one chosen at start.</summary>
        public static readonly int[] Chips = { 1, 5, 10, 50 };

        public static void Register()
        {
            Scenes.Extend(Player.Match.GameModes.RacePrefab, root => Fill(root.GetComponentInChildren<RaceMatchHUD>(true).BettingHUD));
        }

        private static void Fill(BettingHUD betting)
        {
            Transform root = betting.transform;
            betting.HideString = LobbyScreens.Text("Hide");
            betting.ConfirmString = LobbyScreens.Text("Bet {0}");
            betting.WinBetString = LobbyScreens.Text("You won {0} chips");
            betting.RoundWinnerMessage = WinnerMessage("RoundWinnerMessage", root);
            betting.MatchWinnerMessage = WinnerMessage("MatchWinnerMessage", root);
            betting.CurrencyText = Build.Text("Currency", root);
            betting.MatchWin = Build.Text("MatchWin", root);
            betting.RoundWin = Build.Text("RoundWin", root);
            betting.HideButton = Player.Menus.CampaignScreen.FooterButton("Hide", root);
            betting.ConfirmButton = Player.Menus.CampaignScreen.FooterButton("Confirm", root);
            betting.TimerFill = Build.Image("TimerFill", root);

            Transform panel = Build.Ui<RectTransform>("SidePanel", root);
            betting.SidePanelAnimator = panel.With<Animator>();
            // Left and right go through the toggles and the runners; up and down change the highlighted runner's bet
            betting.SidePanelNavigator = Build.Navigator("Bets", panel, UINavigator.NavigationStyles.Horizontal);
            betting.RoundToggle = Build.Element<UINavigationElement>("RoundToggle", betting.SidePanelNavigator);
            betting.MatchToggle = Build.Element<UINavigationElement>("MatchToggle", betting.SidePanelNavigator);
            for (int i = 0; i < Containers; i++)
            {
                BettingCharacterContainer container = Build.Element<BettingCharacterContainer>("Runner" + i, betting.SidePanelNavigator);
                container.CharacterRender = Build.Image("Render", container.transform);
                container.Background = Build.Image("Background", container.transform);
                container.BettedAmount = Build.Text("Bet", container.transform, "0");
                betting.BettingContainers.Add(container);
            }

            betting.BettingAmountSelector = Build.Ui<BettingAmountSelector>("Chips", panel);
            foreach (int value in Chips)
            {
                BettingChipSelector chip = Build.Ui<BettingChipSelector>("Chip" + value, betting.BettingAmountSelector.transform);
                chip.ChipValue = value;
                chip.RectTransform = (RectTransform)chip.transform;
                betting.ChipSelectors.Add(chip);
            }
            betting.BettingAmountSelector.Elements = betting.ChipSelectors;
        }

        private static BetWinnerMessage WinnerMessage(string name, Transform parent)
        {
            BetWinnerMessage message = Build.Ui<BetWinnerMessage>(name, parent);
            message.Animator = message.With<Animator>();
            message.AmountAwarded = Build.Text("Amount", message.transform);
            return message;
        }
    }
}
