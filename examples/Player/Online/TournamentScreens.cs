// The tournament screens, added to the "MainMenu" scene: the list of the server's tournaments that the hub's spectate
// option opens in tournament mode ("TournamentsList": an option a tournament with its code, phase, region and
// spectators, the not-found panel and the code search), the code entry of a private tournament that the hub's
// Option1 opens in tournament mode ("JoinTournament"), and the bracket ("TournamentScreen": its code, cancel hold bar
// and character select button, and its world with the finding panel, the four phases of rooms of four player slots,
// the round label, state, timer, winner panel and the spectator's room preview). The log prints the listed tournaments
// and, on the bracket, the tournament's state and each room of the current phase with its players and bots.
using System.Collections.Generic;
using System.Linq;
using Player.Menus;
using Player.Start;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

namespace Player.Online
{
    public static class TournamentScreens
    {
        public const int ListSlots = 4;

        /// <summary>Rooms of each phase, from the first round to the final.</summary>
        private static readonly int[] PhaseRooms = { 8, 4, 2, 1 };

        public static void Register()
        {
            FMODUnity.RuntimeManager.RegisterEvent("MainMenu", "event:/Music/TournamentBracket");
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                TournamentManager tournaments = root.GetComponentInChildren<TournamentManager>(true);
                tournaments.RoundString = LobbyScreens.Text("Round {0}");
                tournaments.SemiFinalsString = LobbyScreens.Text("Semifinals");
                tournaments.FinalsString = LobbyScreens.Text("Finals");
                // A tournament room's match is a race (the TournamentMode asset is a race's): the race's mode prefab
                GameModeManager modes = root.GetComponentInChildren<GameModeManager>(true);
                int race = System.Array.FindIndex(modes.GameModePrefabs, p => p.IsAssociatedWithGameModeID(Quantum.GameModeID.Race));
                modes.GameModePrefabs[race].GameModeIDs = modes.GameModePrefabs[race].GameModeIDs.Append(Quantum.GameModeID.TournamentMode).ToArray();
            });
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                Transform screens = MainMenuScene.Screens(root);
                List(screens, Parts.Log(root));
                JoinTournament(screens);
                // The runner of a tournament joined by its code is picked in the hub's runner panel, beside the runner's data
                CharacterDataPanel data = root.GetComponentInChildren<CharacterDataPanel>(true);
                Build.Element<UINavigationElement>("Data", data.UINavigator);
                Parts.Log(root).Watched.Add(data.CharacterLabel);
                Bracket(screens);
                MatchResult(screens, Parts.Log(root));
            });
        }

        private static void List(Transform screens, Parts.MenuLog log)
        {
            MainMenuScreen screen = MainMenuScene.Screen<MainMenuScreen>("TournamentsList", screens, "FromMainMenuHub");
            TournamentsListWorld world = Build.Ui<TournamentsListWorld>("TournamentsListWorld", screen.transform);
            world.Animator = world.With<Animator>();
            screen.WorldUI = world;
            world.TournamentString = LobbyScreens.Text("Tournaments");
            world.ListPanel = Build.Object("ListPanel", world.transform, false);
            world.NotFoundPanel = Build.Text("NotFoundPanel", world.transform, "No tournaments").gameObject;
            world.NotFoundPanel.SetActive(false);
            world.ScrollBar = Build.Object("ScrollBar", world.ListPanel.transform, false);
            world.ListUINavigator = Build.Navigator("Tournaments", world.ListPanel.transform);
            world.Options = world.ListUINavigator.transform;
            for (int i = 0; i < ListSlots; i++)
            {
                TournamentOption option = Build.Element<TournamentOption>("Tournament" + i, world.ListUINavigator);
                option.SelectionEvent.AddListener(option.SelectOption);
                option.PasscodeText = Build.Text("Code", option.transform);
                option.PhaseText = Build.Text("Phase", option.transform);
                option.RegionText = Build.Text("Region", option.transform);
                option.SpectatorsText = Build.Text("Spectators", option.transform);
                log.Watched.AddRange(new[] { option.PasscodeText, option.PhaseText, option.RegionText });
            }
            world.SearchPanel = Build.Object("SearchPanel", world.transform, false);
            world.SearchPanelUINavigator = Build.Navigator("Search", world.SearchPanel.transform);
            UINavigationElement code = Build.Element<UINavigationElement>("Code", world.SearchPanelUINavigator);
            world.PasswordInputField = code.With<StellarInputField>();
            world.PasswordInputField.InputField = Build.Ui<TMP_InputField>("InputField", code.transform);
            world.PasswordInputField.InputField.textComponent = Build.Text("Text", world.PasswordInputField.InputField.transform);
        }

        /// <summary>A private tournament joined by its code (its password), typed in the code field.</summary>
        private static void JoinTournament(Transform screens)
        {
            MainMenuScreen screen = MainMenuScene.Screen<MainMenuScreen>("JoinTournament", screens);
            JoinTournamentWorld world = Build.Ui<JoinTournamentWorld>("JoinTournamentWorld", screen.transform);
            world.Animator = world.With<Animator>();
            screen.WorldUI = world;
            world.JoiningLobbyString = LobbyScreens.Text("Joining the tournament");
            world.ConfirmString = LobbyScreens.Text("Join");
            world.PrivateLobbiesString = LobbyScreens.Text("Private tournament");
            world.UINavigator = Build.Navigator("Options", world.transform);
            UINavigationElement code = Build.Element<UINavigationElement>("Code", world.UINavigator);
            world.PasswordInputField = code.With<StellarInputField>();
            world.PasswordInputField.InputField = Build.Ui<TMP_InputField>("InputField", code.transform);
            world.PasswordInputField.InputField.textComponent = Build.Text("Text", world.PasswordInputField.InputField.transform);
        }

        private static void Bracket(Transform screens)
        {
            TournamentScreen screen = MainMenuScene.Screen<TournamentScreen>("TournamentScreen", screens, "FromCharacterSelect");
            Transform panel = screen.GetPanel().transform;
            screen.PasswordText = Build.Text("Code", panel);
            screen.CancelHoldBar = Build.Ui<CancelHoldBar>("CancelHoldBar", panel);
            screen.CancelHoldBar.Animator = screen.CancelHoldBar.With<Animator>();
            screen.CancelHoldBar.HoldBar = Build.Image("HoldBar", screen.CancelHoldBar.transform);
            ScreenFooterButton characterSelect = screen.CharacterSelectButton = Build.Ui<ScreenFooterButton>("CharacterSelectButton", panel);
            characterSelect.ButtonActionAnimator = characterSelect.With<Animator>();
            characterSelect.ButtonIcon = Build.Image("Icon", characterSelect.transform);
            characterSelect.ButtonText = Build.Text("Text", characterSelect.transform);

            TournamentWorldScreen world = Build.Ui<TournamentWorldScreen>("TournamentWorld", screen.transform);
            Transform root = world.transform;
            screen.WorldUI = world;
            world.Animator = world.With<Animator>();
            world.RoundString = LobbyScreens.Text("Round {0}");
            world.SemiFinalsString = LobbyScreens.Text("Semifinals");
            world.FinalsString = LobbyScreens.Text("Finals");
            world.FindingPanel = Build.Ui<TournamentFindingPanel>("FindingPanel", root, false);
            world.FindingPanel.Animator = MainMenuScene.UiAnimator("Animator", world.FindingPanel.transform);
            world.TournamentBracketWinnerPanel = Build.Ui<TournamentBracketWinnerPanel>("WinnerPanel", root, false);
            world.TournamentBracketWinnerPanel.Animator = world.TournamentBracketWinnerPanel.With<Animator>();
            world.TournamentBracketWinnerPanel.PlayerNickNameText = Build.Text("Winner", world.TournamentBracketWinnerPanel.transform);
            foreach (int rooms in PhaseRooms)
            {
                world.TournamentPhases.Add(Phase(world.TournamentPhases.Count, rooms, root));
            }
            ScrollingRows rows = Build.Ui<ScrollingRows>("ScrollingRows", root);
            rows.Rows.Add(Build.Text("Row", rows.transform).rectTransform);
            world.ScrollingRows.Add(rows);
            world.TimerLabelText = Build.Text("TimerLabel", root);
            world.TimerLabelShadow = Build.Text("TimerLabelShadow", root);
            world.TimerText = Build.Text("Timer", root);
            world.StateText = Build.Text("State", root);
            world.StateShadowText = Build.Text("StateShadow", root);
            world.ActiveRoomCount = Build.Text("ActiveRoomCount", root);
            world.RoundText = Build.Text("Round", root);
            world.BraketAnimator = Build.Add<Animator>("Bracket", root);
            world.RoundLabelAnimator = Build.Add<Animator>("RoundLabel", root);
            world.TimerAnimator = Build.Add<Animator>("TimerAnimator", root);
            world.StateSegmentAnimator = Build.Add<Animator>("StateSegment", root);
            world.RoomHighlight = Build.Ui<RectTransform>("RoomHighlight", root);
            world.SpectatorUI = Build.Object("SpectatorUI", root, false);
            TournamentRoomSpectatorPreview preview = world.RoomSpectatorPreview = Build.Ui<TournamentRoomSpectatorPreview>("RoomSpectatorPreview", root, false);
            preview.SpectateLabel = Build.Object("SpectateLabel", preview.transform);
            preview.UnableToSpectateLabel = Build.Object("UnableToSpectateLabel", preview.transform);
            preview.WaitingLabel = Build.Object("WaitingLabel", preview.transform);
            world.With<BracketLog>();
        }

        /// <summary>A tournament room's match result: the players by place with their time alive and rounds won, their
        /// runners (the eliminated ones explode), the qualified, eliminated and winner panels.</summary>
        private static void MatchResult(Transform screens, Parts.MenuLog log)
        {
            TournamentMatchResult screen = MainMenuScene.Screen<TournamentMatchResult>("TournamentMatchResult", screens);
            Transform panel = screen.GetPanel().transform;
            screen.TournamentOverString = LobbyScreens.Text("Tournament over");
            screen.TournamentOverDescriptionString = new LocalizedString(GameManagerPrefab.Alerts, "tournament_over_popup");
            screen.ContinueAsSpectatorString = LobbyScreens.Text("Watch");
            screen.ReturnToMainMenuString = LobbyScreens.Text("Main menu");
            screen.PlayerNamesFooter = Build.Object("PlayerNamesFooter", panel);
            screen.WinnerFooter = Build.Object("WinnerFooter", panel, false);
            screen.FooterAnimator = Build.Add<Animator>("Footer", panel);
            screen.CancelHoldBar = Build.Ui<CancelHoldBar>("CancelHoldBar", panel);
            screen.CancelHoldBar.Animator = screen.CancelHoldBar.With<Animator>();
            screen.CancelHoldBar.HoldBar = Build.Image("HoldBar", screen.CancelHoldBar.transform);
            screen.PlayerNames = new TextMeshProUGUI[4];
            screen.PlayerStats = new TournamentMatchResultPlayerStats[4];
            screen.CharacterContainers = new TournamentMatchResultCharacterSpawner[4];
            for (int i = 0; i < 4; i++)
            {
                screen.PlayerNames[i] = Build.Text("Place" + (i + 1), screen.PlayerNamesFooter.transform);
                TournamentMatchResultPlayerStats stats = screen.PlayerStats[i] = Build.Ui<TournamentMatchResultPlayerStats>("Stats" + i, panel);
                stats.Animator = stats.With<Animator>();
                stats.TimeAlive = Build.Text("TimeAlive", stats.transform);
                stats.RoundsImages = new[] { Build.Image("Round1", stats.transform), Build.Image("Round2", stats.transform), Build.Image("Round3", stats.transform) };
                TournamentMatchResultCharacterSpawner spawner = screen.CharacterContainers[i] = Build.Add<TournamentMatchResultCharacterSpawner>("Character" + i, screen.transform, false);
                spawner.CharacterCamera = Build.Add<Camera>("Camera", spawner.transform, false);
                spawner.CharacterContainer = Build.Object("Container", spawner.transform).transform;
                spawner.Animator = spawner.With<Animator>();
                spawner.CharacterFloor = Build.Add<TournamentMatchResultCharacterFloor>("Floor", spawner.transform);
                spawner.CharacterFloor.Animator = spawner.CharacterFloor.With<Animator>();
                log.Watched.Add(screen.PlayerNames[i]);
            }
            TournamentMatchResultWorld world = Build.Ui<TournamentMatchResultWorld>("TournamentMatchResultWorld", screen.transform);
            world.Animator = world.With<Animator>();
            screen.WorldUI = world;
            world.OnlineBadge = Match.MatchHud.Badge(world.transform);
            world.EliminationPanelAnimator = Build.Add<Animator>("EliminationPanel", world.transform);
            world.QualifiedPanelAnimator = Build.Add<Animator>("QualifiedPanel", world.transform);
            world.WinnerPanelAnimator = Build.Add<Animator>("WinnerPanel", world.transform);
            world.EliminationString = LobbyScreens.Text("Eliminated");
            world.QualifiedString = LobbyScreens.Text("Qualified");
        }

        /// <summary>A phase of the bracket: its rooms (navigation elements a spectator picks) of four player slots.</summary>
        private static TournamentPhaseSegment Phase(int number, int rooms, Transform parent)
        {
            TournamentPhaseSegment phase = Build.Ui<TournamentPhaseSegment>("Phase" + number, parent);
            phase.BarsAnimator = phase.With<Animator>();
            phase.UINavigator = Build.Navigator("Rooms", phase.transform);
            for (int r = 0; r < rooms; r++)
            {
                TournamentRoomSlot room = Build.Element<TournamentRoomSlot>("Room" + r, phase.UINavigator, null);
                room.SelectionEvent.AddListener(room.SelectRoom);
                room.HighlightRef = room.GetComponent<RectTransform>();
                room.MatchActiveHighlight = Build.Object("MatchActive", room.transform, false);
                room.PlayerSlotsAnimator = Build.Add<Animator>("PlayerSlots", room.transform);
                for (int s = 0; s < 4; s++)
                {
                    TournamentPlayerSlot slot = Build.Ui<TournamentPlayerSlot>("Slot" + s, room.PlayerSlotsAnimator.transform);
                    slot.Background = Build.Image("Background", slot.transform);
                    slot.PlayerIcon = Build.Image("PlayerIcon", slot.transform);
                    slot.IconUIEffect = slot.PlayerIcon.With<Coffee.UIEffects.UIEffect>();
                    slot.DefeatVFX = Build.Object("DefeatVFX", slot.transform, false);
                    slot.Highlight = Build.Object("Highlight", slot.transform, false);
                    slot.DefeatedIcon = Build.Object("DefeatedIcon", slot.transform, false);
                    room.PlayerSlots.Add(slot);
                }
                phase.TournamentRooms.Add(room);
            }
            return phase;
        }

        /// <summary>Prints the bracket as the player sees it change (nothing is drawn here): the tournament's state and
        /// phase, then each room of that phase with its players (a player's own mark, "out" when knocked out) and bots.</summary>
        public class BracketLog : SRMonoBehaviour
        {
            private string shown;

            private void LateUpdate()
            {
                TournamentData data = onlineManager.TournamentManager.GetTournamentData();
                if (data.TournamentPhases == null)
                {
                    return;
                }
                TournamentPhaseData phase = data.GetCurrentTournamentPhase();
                string text = "[tournament] " + data.CurrentTournamentId + " " + data.State + ", " + onlineManager.TournamentManager.GetTournamentPhaseName(phase.PhaseId);
                for (int r = 0; r < (phase.RoomsData?.Count ?? 0); r++)
                {
                    IEnumerable<string> players = phase.TournamentPlayers.Where(p => p.RoomID == r && p.Phase >= phase.PhaseId)
                        .Select(p => p.NickName + (p.LocalPlayer ? " (you)" : "") + (p.State == TournamentPlayerState.KnockedOut ? " (out)" : ""));
                    IEnumerable<string> bots = phase.RoomsData[r].NPCs == null ? Enumerable.Empty<string>() : phase.RoomsData[r].NPCs.Select(n => n.Nickname + (n.KnockedDown ? " (out)" : ""));
                    string room = string.Join(", ", players.Concat(bots));
                    if (room != "")
                    {
                        text += "\n[tournament]   room " + r + ": " + room;
                    }
                }
                if (text != shown)
                {
                    shown = text;
                    Debug.Log(text);
                }
            }
        }
    }
}
