// The FMOD events that a match plays (the banks are not files here): the stage's music (which plays until stopped), the
// runners' sounds and voices, the announcer and the HUD's sounds (which end), registered under the Master bank that the
// game loads at its start.
using FMODUnity;

namespace Player.Match
{
    public static class MatchAudio
    {
        public static void Register()
        {
            RuntimeManager.RegisterEvent("Master", "event:/Music/Metro");
            RuntimeManager.RegisterEvent("Master", "event:/Music/MetroFinal");
            foreach (string path in new[]
            {
                RaceSimulation.JumpSFX, "event:/Dialogue/SpeedRunner/RoundVictory", "event:/Dialogue/SpeedRunner/MatchVictory",
                "event:/Dialogue/Announcer/MidMatchComment", "event:/Sound Effects/UI/Lap", "event:/Sound Effects/UI/LapFinal",
                "event:/Sound Effects/UI/MatchFinish",
            })
            {
                RuntimeManager.RegisterEvent("Master", path, 500);
            }
        }
    }
}
