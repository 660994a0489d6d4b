// The FMOD banks' contents (the banks are not files here): each event the start path plays, registered with the
// FMOD stand-in under the bank that holds it (the bank names are the AssetReference keys the game loads: AudioData's
// DefaultBanks, MainMenu.MainMenuAudioBank). Other areas register the events of their screens the same way, in
// their own Register().
using FMODUnity;

namespace Player.Start
{
    public static class AudioBanks
    {
        public static void Register()
        {
            RuntimeManager.RegisterEvent("MainMenu", "event:/Music/MainMenuTheme");
            foreach (string sound in new[] { "Select", "NavigationA", "NavigationB", "Back", "BackHold", "Error", "MenuCam1", "Connecting" })
            {
                RuntimeManager.RegisterEvent("Master", "event:/Sound Effects/UI/" + sound);
            }
        }
    }
}
