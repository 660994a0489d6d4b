// The views of a match beyond what MatchHud and GameModes build: the stage camera that the races enable
// (SpeedRunnersCamera, one of the CameraManager's cameras, whose FOV preset follows the settings' camera FOV and which
// the blastzone's explosions shake), the race HUD's intro banners (IntroBanners, which RaceMatchHUD finds) and the names
// above the runners (CharacterNameIndicators), the blastzone explosions' knockout effects and screen explosion chain,
// the runner view's animation parts (RunnerViewParts, with the race's RunnerAnimations), and what the Player prints of
// them (ViewsOutput).
using Quantum;
using UnityEngine;

namespace Player.Match
{
    public static class MatchViews
    {
        public const string StageCameraID = "SpeedRunnersCamera";
        public const string ExplosionShake = "BlastzoneExplosion";
        public const string ScreenExplosionSFX = "event:/SFX/SuddenDeath";

        /// <summary>The field of view of each camera FOV setting (low, medium, high).</summary>
        public static readonly float[] FieldsOfView = { 40, 50, 60 };

        public static void Register()
        {
            FMODUnity.RuntimeManager.RegisterEvent("Master", ScreenExplosionSFX, 500);
            foreach (CharacterDetails character in Scenes.Data<CharactersDetails>("CharactersDetails").Characters)
            {
                foreach (CharacterCostumeData costume in character.Costumes)
                {
                    MatchHud.RegisterSprite(costume.IntroBannerSprite);
                }
            }
            Scenes.Extend(RunnerView.Prefab, RunnerViewParts.Add);
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                root.AddComponent<ViewsOutput>();
                root.GetComponentInChildren<StellarSimulationSystem>(true).With<RunnerAnimations>();
                StellarCameraSystem cameras = root.GetComponentInChildren<StellarCameraSystem>(true);
                SpeedRunnersCamera camera = Build.Add<SpeedRunnersCamera>(StageCameraID, cameras.transform);
                MatchManagers.SetupCamera(camera, StageCameraID);
                camera.LowFOVCameraPreset = new CameraSettingsPreset { FieldOfView = FieldsOfView[0], ShakeMultiplier = 1 };
                camera.MediumFOVCameraPreset = new CameraSettingsPreset { FieldOfView = FieldsOfView[1], ShakeMultiplier = 1 };
                camera.HighFOVCameraPreset = new CameraSettingsPreset { FieldOfView = FieldsOfView[2], ShakeMultiplier = 1 };
                root.GetComponentInChildren<CameraManager>(true).Cameras = new StellarCamera[] { camera };
            });
            // The modes with a blastzone, whose explosions shake the stage camera; the races' HUDs show the intro banners
            // and the names
            foreach (string mode in new[] { GameModes.RacePrefab, TutorialModes.RaceTutorialPrefab, Campaign.CampaignModes.RacePrefab, Campaign.CampaignModes.HazardsRacePrefab, Campaign.CampaignModes.BossFightPrefab, Online.PlaygroundModes.HazardsRacePrefab })
            {
                Scenes.Extend(mode, root =>
                {
                    root.GetComponent<StellarGameMode>().DefaultCameraID = new HashString(StageCameraID);
                    BlastzoneHUD blastzone = root.GetComponentInChildren<BlastzoneHUD>(true);
                    blastzone.ExplosionCameraShakePreset = new HashString(ExplosionShake);
                    blastzone.CanvasRectTransform.sizeDelta = new Vector2(1920, 1080);
                    if (root.GetComponentInChildren<RaceMatchHUD>(true) is RaceMatchHUD hud)
                    {
                        IntroBanners(hud.transform);
                        NameIndicators(hud);
                    }
                });
            }
            Scenes.Extend(GameModes.LapsRacePrefab, root => root.GetComponent<SpeedRunnersGameModeManager>().DefaultCameraID = new HashString(StageCameraID));
            Scenes.Extend(GameModes.BlastzoneExplosionsPrefab, root =>
            {
                BlastzoneExplosionsHandler explosions = root.GetComponent<BlastzoneExplosionsHandler>();
                for (int i = 0; i < 2; i++)
                {
                    explosions.KnockoutVFXList.Add(Explosion("KnockoutExplosion" + i, explosions.transform));
                }
                explosions.ScreenExplosion = Build.Add<ScreenExplosionVFX>("ScreenExplosion", explosions.transform);
                explosions.ScreenExplosion.DelayBetweenExplosion = 0.1f;
                Vector3[] edges = { new Vector3(-8, 4.5f, 0), new Vector3(8, 4.5f, 0), new Vector3(8, -4.5f, 0), new Vector3(-8, -4.5f, 0) };
                for (int i = 0; i < edges.Length; i++)
                {
                    Explosion("ScreenExplosion" + i, explosions.ScreenExplosion.transform).transform.localPosition = edges[i];
                }
                explosions.ScreenExplosion.DefaultStartingVFX = explosions.ScreenExplosion.transform.GetChild(0);
            });
        }

        /// <summary>An explosion effect: its particles play once (half a second) whenever it is set active.</summary>
        private static VFXObject Explosion(string name, Transform parent)
        {
            VFXObject explosion = MatchVFX.Effect(name, parent);
            ParticleSystem.MainModule main = explosion.GetComponentInChildren<ParticleSystem>().main;
            main.loop = false;
            main.duration = 0.5f;
            main.startLifetime = 0.5f;
            return explosion;
        }

        /// <summary>The intro banners: one for each of up to four runners (each shown once it has its runner).</summary>
        private static void IntroBanners(Transform parent)
        {
            IntroBanners banners = Build.Ui<IntroBanners>("IntroBanners", parent);
            for (int i = 0; i < 4; i++)
            {
                IntroBanner banner = Build.Ui<IntroBanner>("IntroBanner" + i, banners.transform, false);
                banner.UsernameText = Build.Text("Username", banner.transform);
                banner.BannerCharacterIcon = Build.Image("CharacterIcon", banner.transform);
                banner.Animator = banner.With<Animator>();
                banners.Banners.Add(banner);
            }
        }

        /// <summary>The names above the runners, each with its platform badge, kept above its runner by its world indicator.</summary>
        private static void NameIndicators(SpeedRunnersMatchHUD hud)
        {
            hud.CharacterNameIndicatorsContainer = Build.Object("CharacterNameIndicators", hud.transform);
            for (int i = 0; i < 4; i++)
            {
                CharacterNameIndicator indicator = Build.Ui<CharacterNameIndicator>("NameIndicator" + i, hud.CharacterNameIndicatorsContainer.transform);
                indicator.Indicator = Build.Object("Indicator", indicator.transform);
                indicator.Name = Build.Text("Name", indicator.Indicator.transform);
                indicator.NameShadow = Build.Text("NameShadow", indicator.Indicator.transform);
                indicator.BadgePlatformIcon = Build.Ui<BadgePlatformIcon>("PlatformBadge", indicator.Indicator.transform);
                indicator.BadgePlatformIcon.PlatformImage = Build.Image("Platform", indicator.BadgePlatformIcon.transform);
                indicator.UIWorldIndicator = indicator.With<UIWorldIndicator>();
                indicator.Animator = Start.MainMenuScene.UiAnimator("Animator", indicator.transform);
                indicator.UpOffset = 40;
                indicator.DownOffset = 20;
                hud.CharacterNameIndicators.Add(indicator);
            }
        }
    }
}
