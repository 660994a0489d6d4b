// Prints, as MatchOutput does for the rest, what the views of the start, the loads and the match show when it changes:
// "[menu] logo …" for the logo parade's logos, "[loading] MatchLoadingScreen: …" for the match loading screen's message
// and dots, "[ui] autosave icon …", "[camera] …" for the active stage camera's field of view and the shakes it plays,
// "[hud intro banner] …" and "[hud name] …" for the intro banners and the names above the runners, "[view] <runner>
// <object>: …" for the objects of the runners' rigs that their animations show, and "[stage object] …" for what the
// views of the stage's map entities show.
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using Quantum;
using UnityEngine;

namespace Player.Match
{
    public class ViewsOutput : MonoBehaviour
    {
        private readonly Dictionary<string, string> shown = new Dictionary<string, string>();
        private int shakes;
        private StellarCamera shakesCamera;
        private readonly MatchOutput.SceneObject<MapData> mapData = new MatchOutput.SceneObject<MapData>();

        private void LateUpdate()
        {
            global::MainMenu mainMenu = GameManager.Instance.UIManager.MainMenu;
            if (mainMenu != null && mainMenu.GetMainMenuScreen("LogoParadeScreen") is LogoParadeScreen parade)
            {
                foreach (Animator logo in parade.LogoGroup)
                {
                    Show("menu", "logo " + logo.name, parade.ScreenActive && logo.GetBool("Show") && !logo.GetBool("Hide") ? "shown" : null);
                }
            }
            LoadingUIManager loading = GameManager.Instance.UIManager.LoadingUIManager;
            MatchLoadingScreen match = loading.MatchLoadingScreen;
            Show("loading", "MatchLoadingScreen", match != null && match.LoadingScreenActive ? match.TempMessage.text + " " + match.GetComponentInChildren<LoadingTextAnimation>().DotsText.text : null);
            AutoSaveIcon icon = GameManager.Instance.SaveManager.AutoSaveIcon;
            Show("ui", "autosave icon", icon.gameObject.activeSelf ? "shown" : null);
            Camera();
            SpeedRunnersMatchHUD hud = GameManager.Instance.UIManager.MatchHUD;
            if (hud != null)
            {
                foreach (IntroBanner banner in hud.GetComponentsInChildren<IntroBanner>(true))
                {
                    Show("hud intro banner", banner.name, banner.Initialized && banner.Animator.GetBool("ShowBanner") && !banner.Animator.GetBool("HideBanner") ? banner.UsernameText.text : null);
                }
                foreach (CharacterNameIndicator indicator in hud.CharacterNameIndicators)
                {
                    Show("hud name", indicator.name, indicator.Initialized && indicator.isActiveAndEnabled ? indicator.Name.text + (indicator.IsLocal ? " (local)" : "") : null);
                }
            }
            StellarSimulationSystem simulation = StellarManager.Instance.SimulationSystem;
            foreach (StellarCharacterData character in simulation.SimulationActive ? simulation.CurrentPlayers.SelectMany(p => p.Characters).Where(c => c.EntityView) : new StellarCharacterData[0])
            {
                GameEntityObjectsManager objects = character.EntityView.GetComponent<GameEntityManager>().ObjectsManager;
                foreach (EntityObject rigObject in objects.Rigs.SelectMany(r => r.Objects))
                {
                    Show("view", character.StellarCharacter.Nickname + " " + rigObject.ID.Value, rigObject.ObjectReference.activeSelf ? "shown" : null);
                }
            }
            MapData map = mapData.Get();
            foreach (EntityView view in map != null && map.isActiveAndEnabled ? map.GetComponentsInChildren<EntityView>() : new EntityView[0])
            {
                string state = StageObject(view);
                if (state != null)
                {
                    Show("stage object", view.name, state);
                }
            }
        }

        /// <summary>What the view of a stage object shows (null while it changes from one state to another).</summary>
        private static string StageObject(EntityView view)
        {
            if (view.TryGetComponent(out BreakableGlassManager glass))
            {
                return glass.GlassObject.GetComponent<Renderer>().enabled ? "glass whole" : "glass broken";
            }
            if (view.TryGetComponent(out TrapDoorSwitchManager trapDoorSwitch))
            {
                float angle = Mathf.Round(trapDoorSwitch.SwitchPivot.eulerAngles.z);
                return angle == trapDoorSwitch.OnRotation ? "switched on" : angle == trapDoorSwitch.OffRotation ? "switched off" : null;
            }
            SimpleLineRendererManager line = view.GetComponentInChildren<SimpleLineRendererManager>();
            if (line != null)
            {
                return line.VisualsGameObject.activeSelf ? (line is SpringLineRendererManager ? "spring" : "line") + " pulled, " + line.LineRenderer.positionCount + " points" : "at rest";
            }
            ObjectRotator rotator = view.GetComponentInChildren<ObjectRotator>();
            if (rotator != null)
            {
                return rotator.transform.localEulerAngles.z != 0 ? "turning at " + rotator.RotationSpeed + "°/s" : null;
            }
            if (view.TryGetComponent(out NonDeterministicAnimationManager animation))
            {
                return animation.Animator.GetBool(StageObjects.TouchedTrigger) ? "animation " + StageObjects.TouchedTrigger : "still";
            }
            DynamicStageElementVisualizer element = view.GetComponentInChildren<DynamicStageElementVisualizer>();
            if (element != null)
            {
                return "at " + element.transform.GetChild(0).position;
            }
            if (view.TryGetComponent(out SecretRoomTriggerManager secretRoom))
            {
                MaterialPropertyBlock block = new MaterialPropertyBlock();
                secretRoom.WallMesh.GetComponent<Renderer>().GetPropertyBlock(block);
                float alpha = block.GetFloat(secretRoom.AlphaShaderProperty);
                return alpha == 0 ? "wall solid" : alpha <= secretRoom.MinAlpha ? "wall see-through (alpha " + alpha.ToString("0.00") + ")" : null;
            }
            return null;
        }

        private void Camera()
        {
            StellarCamera camera = StellarManager.Instance.CameraSystem.ActiveCamera;
            if (!(camera is SpeedRunnersCamera))
            {
                return;
            }
            Show("camera", camera.GetType().Name, "field of view " + camera.VirtualCamera.m_Lens.FieldOfView);
            IReadOnlyList<GeneratedImpulse> impulses = camera.ImpulseSource.GeneratedImpulses;
            if (camera != shakesCamera)
            {
                shakesCamera = camera;
                shakes = 0;
            }
            for (; shakes < impulses.Count; shakes++)
            {
                Debug.Log("[camera] " + camera.GetType().Name + " shakes: impulse " + impulses[shakes].Velocity);
            }
        }

        /// <summary>Prints "[key] label: value" when what the label shows changes, "[key] label: hidden" once it shows nothing
        /// (null) after it showed something.</summary>
        private void Show(string key, string label, string value)
        {
            if (shown.TryGetValue(key + label, out string previous) ? previous != value : value != null)
            {
                shown[key + label] = value;
                Debug.Log("[" + key + "] " + label + ": " + (value ?? "hidden"));
            }
        }
    }
}
