// Prints what a campaign chapter shows that is not a text (nothing is drawn here), once it settles: the boss's health
// bar ("[hud boss health] 0.67", the bar's fill once its animation is over; "hidden" once the boss is down) and the
// rank of a new best time on the winner screen ("[results] chapter rank RankA", the rank's picture).
using UnityEngine;

namespace Player.Campaign
{
    public class CampaignOutput : MonoBehaviour
    {
        private float? lastFill;
        private string health;
        private string rank;
        private readonly Match.MatchOutput.SceneObject<WinnerScreen> winnerScreen = new Match.MatchOutput.SceneObject<WinnerScreen>();

        private void LateUpdate()
        {
            BossFightMatchHUD hud = GameManager.Instance.UIManager.MatchHUD as BossFightMatchHUD;
            float? fill = hud != null && hud.BossHealthBar.isActiveAndEnabled ? hud.BossHealthBar.HealthBar.fillAmount : null;
            if (fill == lastFill)
            {
                Show("hud boss health", ref health, fill?.ToString("0.00") ?? (hud != null && health != null ? "hidden" : null));
            }
            lastFill = fill;
            WinnerScreen winner = winnerScreen.Get();
            Show("results", ref rank, winner != null && winner.isActiveAndEnabled && winner.Enabled && winner.ChapterRankImage.gameObject.activeInHierarchy ? "chapter rank " + winner.ChapterRankImage.sprite?.name : null);
        }

        private static void Show(string key, ref string shown, string value)
        {
            if (value != shown && value != null)
            {
                Debug.Log("[" + key + "] " + value);
            }
            shown = value;
        }
    }
}
