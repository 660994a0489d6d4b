// The stage's visuals, added to each stage scene that the match start registers: the StageManager with its main
// timeline (the PlayableDirector plays it from the stage's start) and what the timeline's tracks drive: the
// LightController, whose lights the light track blends from the day preset to the night preset, and the sky's renderer,
// whose material values the material track blends towards the night sky's.
using Quantum;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Player.Match
{
    public static class StageContents
    {
        /// <summary>When the light track switches to the night preset, and the sky's material starts its change.</summary>
        public const double NightStart = 2;
        public const float SkyTransitionSpeed = 0.25f;
        public const string SkyColor = "_BaseColor";

        public static void Register()
        {
            foreach (StageData stage in Scenes.Data<StagesData>("StagesData").Stages)
            {
                Scenes.Extend(stage.StageID.Value + "Stage", root => Build(root.transform));
            }
        }

        private static void Build(Transform parent)
        {
            StageManager stage = Player.Build.Add<StageManager>("StageManager", parent);
            PlayableDirector director = stage.With<PlayableDirector>();
            stage.MainTimeline = director;

            LightController lights = Player.Build.Add<LightController>("Lights", parent);
            lights.LightingPresets = Scenes.Data<LightingPresets>("MetroLightingPresets");
            Light sun = Player.Build.Add<Light>("Sun", lights.transform);
            lights.Scenelights.Add(new SceneLight { ID = new HashString("Sun"), LightReference = sun });

            MeshRenderer sky = Player.Build.Add<MeshRenderer>("Sky", parent);
            sky.sharedMaterial = Material("SkyDay", Color.white);

            TimelineAsset timeline = ScriptableObject.CreateInstance<TimelineAsset>();
            LightControllerTransitionTrack lightTrack = timeline.CreateTrack<LightControllerTransitionTrack>("Lights");
            TimelineClip night = lightTrack.CreateClip<LightControllerTransitionClip>();
            night.start = NightStart;
            night.duration = 1;
            ((LightControllerTransitionClip)night.asset).LightingPresetID = "Night";
            MaterialChangeTransitionTrack skyTrack = timeline.CreateTrack<MaterialChangeTransitionTrack>("Sky");
            TimelineClip skyChange = skyTrack.CreateClip<MaterialChangeTransitionClip>();
            skyChange.start = NightStart;
            skyChange.duration = 10;
            MaterialChangeTransitionClip skyClip = (MaterialChangeTransitionClip)skyChange.asset;
            skyClip.TargetMaterial = Material("SkyNight", new Color(0.1f, 0.1f, 0.3f));
            skyClip.TransitionSpeed = SkyTransitionSpeed;
            skyClip.ChangeableProperties.Add(new ChangeableProperty { PropertyName = SkyColor, PropertyType = PropertyType.Color });
            director.playableAsset = timeline;
            director.SetGenericBinding(lightTrack, lights);
            director.SetGenericBinding(skyTrack, sky);
        }

        private static Material Material(string name, Color color)
        {
            Material material = new Material(Shader.Find("Universal Render Pipeline/Lit")) { name = name };
            material.SetColor(SkyColor, color);
            return material;
        }
    }
}
