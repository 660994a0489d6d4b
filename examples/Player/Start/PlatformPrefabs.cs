// The platform prefabs that StellarData.PlatformSystems lists and StellarManager instantiates: Steam (the platform the
// game starts on) and the default Windows one that StellarSteamSystem falls back to when Steam can't start. Each holds
// its platform system with the PC input system and the platform's save, online and DLC systems beside it.
using UnityEngine;

namespace Player.Start
{
    public static class PlatformPrefabs
    {
        public const string Steam = "Assets/Prefabs/Platforms/SteamPlatform.prefab";
        public const string Windows = "Assets/Prefabs/Platforms/WindowsPlatform.prefab";

        public static void Register()
        {
            Scenes.Prefab(Steam, () =>
            {
                StellarSteamSystem steam = Build.Add<StellarSteamSystem>("SteamPlatform");
                steam.Platform = GamePlatform.Steam;
                steam.InputSystem = steam.With<StellarPCInputSystem>();
                steam.With<StellarPCSaveSystem>();
                steam.With<StellarSteamOnlineSystem>();
                steam.With<StellarSteamDLCSystem>();
                return steam.gameObject;
            });
            Scenes.Prefab(Windows, () =>
            {
                StellarPCSystem pc = Build.Add<StellarPCSystem>("WindowsPlatform");
                pc.Platform = GamePlatform.Windows;
                pc.InputSystem = pc.With<StellarPCInputSystem>();
                pc.With<StellarPCSaveSystem>();
                pc.With<StellarPCSimpleOnlineSystem>();
                return pc.gameObject;
            });
        }
    }
}
