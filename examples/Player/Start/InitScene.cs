// The "Init" scene, the game's first: the InitManager, which instantiates the GameManager prefab and waits for the
// Stellar systems, the save data and its LaunchPreloader before it loads the main menu.
using UnityEngine;

namespace Player.Start
{
    public static class InitScene
    {
        public static void Register()
        {
            Scenes.Scene("Init", () =>
            {
                InitManager initManager = Build.Add<InitManager>("InitManager");
                initManager.LaunchPreloader = initManager.With<LaunchPreloader>();
                initManager.LaunchPreloader.InitManager = initManager;
                return initManager.gameObject;
            });
        }
    }
}
