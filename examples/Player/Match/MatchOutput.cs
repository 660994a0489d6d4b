// Prints what a player of the match sees and hears change (nothing is drawn here), once a frame, from the game's own
// objects: "[hud] …" for the match HUD (countdown, start, lap, placement, rounds won, round winner, pause menu and its
// highlighted option, emotes above the runners or on their HUDs, a spectator's bets), "[results] …" for the winner
// screen, "[view] …" for the runners' views and the camera (each second while the race runs), "[audio] …" for the
// sounds that start, "[vfx] …" for the effects that start and "[stage] …" for the stage's light and sky while the
// timeline blends them.
using System.Collections.Generic;
using System.Linq;
using Quantum;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player.Match
{
    public class MatchOutput : MonoBehaviour
    {
        private readonly Dictionary<string, string> shown = new Dictionary<string, string>();
        private readonly HashSet<Object> active = new HashSet<Object>();
        private List<string> sounds = new List<string>();
        private float nextViewLine;
        private readonly SceneObject<WinnerScreen> winnerScreen = new SceneObject<WinnerScreen>();
        private readonly SceneObject<LightController> lightController = new SceneObject<LightController>();

        private void LateUpdate()
        {
            SpeedRunnersMatchHUD hud = GameManager.Instance.UIManager.MatchHUD;
            if (hud != null)
            {
                Hud(hud);
            }
            WinnerScreen winner = winnerScreen.Get();
            Show("results", winner != null && winner.isActiveAndEnabled && winner.Enabled ? "winner " + winner.OnlineBadge.PlayerNameText.text : null);
            Views();
            Effects();
        }

        private void Hud(SpeedRunnersMatchHUD hud)
        {
            Show("hud", hud.HUDIntroAnimation != null && hud.HUDIntroAnimation.isActiveAndEnabled ? "countdown" : null);
            Show("hud input", hud.MatchInputEnabled ? "go" : null);
            if (hud is LapsRaceMatchHUD laps)
            {
                Show("hud lap", laps.LapsAndPlacementManager.LapText.text);
                Show("hud placement", laps.LapsAndPlacementManager.PlacementImage.sprite?.name);
            }
            foreach (CharacterHUD character in hud.ActiveCharacterHUDs ?? new List<CharacterHUD>())
            {
                if (character.Initialized)
                {
                    Show("hud " + character.name, character.NicknameText.text + ", rounds won " + character.Medals.Count(m => m.Medal.gameObject.activeSelf));
                    Show("hud " + character.name + " emote", character.Emote.IsActive ? character.Emote.CurrentEmoteID : null);
                }
            }
            Show("hud round winner", hud.HUDEndAnimation.isActiveAndEnabled ? hud.HUDEndAnimation.UsernameText.text : null);
            PauseSubMenu subMenu = hud.PauseMenu.SubMenus.FirstOrDefault(m => m.gameObject.activeSelf);
            UINavigationElement option = (subMenu != null ? subMenu.UINavigator : hud.PauseMenu.UINavigator).LastHighlightedElement;
            Show("hud pause menu", hud.PauseMenu.PauseActive ? "shown" + (Time.timeScale == 0 ? " (game paused)" : "") + (subMenu != null ? ", " + subMenu.ID : "") + (option != null ? ", on " + option.name : "") : "hidden");
            Betting(hud.BettingHUD);
            foreach (GameplayEmote emote in hud.EmotesManager.RunnerEmotes)
            {
                Show("hud emote " + emote.name, emote.IsActive ? emote.CurrentEmoteID + " above " + emote.PlayerNickname : null);
            }
        }

        /// <summary>The spectator's betting side panel: the mode, the chips left and the chip chosen, each runner's bet
        /// (the highlighted one marked), whether the bet was sent; and the chips a round or match bet won.</summary>
        private void Betting(BettingHUD betting)
        {
            if (betting == null || !betting.isActiveAndEnabled)
            {
                return;
            }
            BettingData sent = GameManager.Instance.OnlineManager.BettingManager.MatchBettingData;
            IEnumerable<string> bets = betting.BettingContainers.Where(c => c.gameObject.activeSelf && c.playerNickName != null)
                .Select(c => c.playerNickName + " " + c.BettedAmount.text + (c.UINavigator != null && c.UINavigator.LastHighlightedElement == c ? " <" : ""));
            Show("hud betting", betting.SidePanelActive ? (betting.MatchBetMode ? "match" : "round") + " bets, chips " + betting.CurrencyText.text + ", chip " + betting.GetChip()
                + ": " + string.Join(", ", bets) + (sent.BetSend ? " (match bet sent)" : "") : "hidden");
            Show("hud round bet won", betting.RoundWinnerMessage.AmountAwarded.text == "" ? null : betting.RoundWinnerMessage.AmountAwarded.text);
            Show("hud match bet won", betting.MatchWinnerMessage.AmountAwarded.text == "" ? null : betting.MatchWinnerMessage.AmountAwarded.text);
        }

        private void Views()
        {
            StellarSimulationSystem simulation = StellarManager.Instance.SimulationSystem;
            if (!simulation.SimulationActive || Time.time < nextViewLine)
            {
                return;
            }
            nextViewLine = Time.time + 1;
            string runners = string.Join(", ", simulation.CurrentPlayers.SelectMany(p => p.Characters).Where(c => c.EntityView).Select(c => c.StellarCharacter.Nickname + " at " + c.EntityView.transform.position));
            Debug.Log("[view] " + runners + "; camera at " + StellarManager.Instance.CameraSystem.Camera.transform.position);
            LightController lights = lightController.Get();
            MeshRenderer sky = GameObject.Find("Sky")?.GetComponent<MeshRenderer>();
            if (lights != null && lights.isActiveAndEnabled && sky != null)
            {
                MaterialPropertyBlock block = new MaterialPropertyBlock();
                sky.GetPropertyBlock(block);
                Color skyColor = block.GetColor(StageContents.SkyColor);
                Show("stage", "sun intensity " + lights.Scenelights[0].LightReference.intensity.ToString("0.00") + ", sky " + (skyColor.a > 0 ? skyColor : sky.sharedMaterial.GetColor(StageContents.SkyColor)));
            }
        }

        private void Effects()
        {
            List<string> playing = FMODUnity.RuntimeManager.PlayingEvents();
            foreach (string sound in playing.Except(sounds))
            {
                Debug.Log("[audio] " + sound);
            }
            sounds = playing;
            foreach (VFXObject effect in FindObjectsByType<VFXObject>(FindObjectsInactive.Include, FindObjectsSortMode.None))
            {
                if (effect.gameObject.activeInHierarchy && active.Add(effect))
                {
                    Debug.Log("[vfx] " + effect.ID + " at " + effect.transform.position);
                }
                else if (!effect.gameObject.activeInHierarchy)
                {
                    active.Remove(effect);
                }
            }
        }

        /// <summary>Prints "[key] value" when what the key shows changes (null: nothing shown).</summary>
        private void Show(string key, string value)
        {
            if (shown.TryGetValue(key, out string previous) ? previous != value : value != null)
            {
                shown[key] = value;
                if (value != null)
                {
                    Debug.Log("[" + key + "] " + value);
                }
            }
        }

        /// <summary>The active scene's object of type T, active or not, looked for once a scene: the scene's builder makes
        /// it, and the logs look at it every frame (a search of every live object each time would slow the game down).</summary>
        public class SceneObject<T> where T : Object
        {
            private Scene scene;
            private T found;

            public T Get()
            {
                if (scene != EngineHost.ActiveScene)
                {
                    scene = EngineHost.ActiveScene;
                    found = FindFirstObjectByType<T>(FindObjectsInactive.Include);
                }
                return found;
            }
        }
    }
}
