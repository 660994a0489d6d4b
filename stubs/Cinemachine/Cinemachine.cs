// Stand-in for Cinemachine 2: virtual cameras with priority, follow/look-at targets, lens and body components; the
// brain makes the highest-priority enabled virtual camera live, moves its own transform there (blending over
// m_DefaultBlend's time) and gives its camera the lens; impulse sources record the impulses they generate.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    [Serializable]
    public struct LensSettings
    {
        public static LensSettings Default => new LensSettings(40f, 10f, 0.1f, 5000f, 0f);

        public float FieldOfView;
        public float OrthographicSize;
        public float NearClipPlane;
        public float FarClipPlane;
        public float Dutch;

        public LensSettings(float verticalFOV, float orthographicSize, float nearClip, float farClip, float dutch)
        {
            FieldOfView = verticalFOV;
            OrthographicSize = orthographicSize;
            NearClipPlane = nearClip;
            FarClipPlane = farClip;
            Dutch = dutch;
        }
    }

    [Serializable]
    public struct CinemachineBlendDefinition
    {
        public enum Style
        {
            Cut,
            EaseInOut,
            EaseIn,
            EaseOut,
            HardIn,
            HardOut,
            Linear,
            Custom,
        }

        public Style m_Style;

        public float m_Time;

        public CinemachineBlendDefinition(Style style, float time)
        {
            m_Style = style;
            m_Time = time;
        }

        public float BlendTime => m_Style == Style.Cut ? 0f : m_Time;

        /// <summary>The blend's progress curve at t in 0..1.</summary>
        internal float Evaluate(float t)
        {
            t = Mathf.Clamp01(t);
            switch (m_Style)
            {
                case Style.EaseInOut: return t * t * (3f - 2f * t);
                case Style.EaseIn: return t * t;
                case Style.EaseOut: return 1f - (1f - t) * (1f - t);
                default: return t;
            }
        }
    }

    public interface ICinemachineCamera
    {
        string Name { get; }
        int Priority { get; set; }
        Transform LookAt { get; set; }
        Transform Follow { get; set; }
        GameObject VirtualCameraGameObject { get; }
        bool IsValid { get; }
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour, ICinemachineCamera
    {
        private static readonly List<CinemachineVirtualCameraBase> enabledCameras = new List<CinemachineVirtualCameraBase>();
        private static int nextStamp;

        [NonSerialized]
        internal int activationStamp;

        public int m_Priority = 10;

        static CinemachineVirtualCameraBase()
        {
            EngineHost.Resetting += enabledCameras.Clear;
        }

        internal static IReadOnlyList<CinemachineVirtualCameraBase> EnabledCameras => enabledCameras;

        public string Name => name;

        public int Priority
        {
            get => m_Priority;
            set
            {
                if (m_Priority != value)
                {
                    m_Priority = value;
                    activationStamp = ++nextStamp;
                }
            }
        }

        public abstract Transform LookAt { get; set; }

        public abstract Transform Follow { get; set; }

        public GameObject VirtualCameraGameObject => this == null ? null : gameObject;

        public bool IsValid => this != null;

        public bool PreviousStateIsValid { get; set; }

        /// <summary>True while a brain shows this camera.</summary>
        public bool IsLive => FindObjectsByType<CinemachineBrain>(FindObjectsSortMode.None).Any(b => b.ActiveVirtualCamera as CinemachineVirtualCameraBase == this);

        public void MoveToTopOfPrioritySubqueue() => activationStamp = ++nextStamp;

        public virtual void OnTargetObjectWarped(Transform target, Vector3 positionDelta)
        {
        }

        /// <summary>Places the camera for this frame (its body follows the Follow target).</summary>
        internal virtual void UpdateCameraState()
        {
        }

        protected virtual void OnEnable()
        {
            if (!enabledCameras.Contains(this))
            {
                enabledCameras.Add(this);
            }
            activationStamp = ++nextStamp;
        }

        protected virtual void OnDisable()
        {
            enabledCameras.Remove(this);
        }
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public Transform m_LookAt;

        public Transform m_Follow;

        public LensSettings m_Lens = LensSettings.Default;

        public override Transform LookAt
        {
            get => m_LookAt;
            set => m_LookAt = value;
        }

        public override Transform Follow
        {
            get => m_Follow;
            set => m_Follow = value;
        }

        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => GetComponentInChildren<T>(true);

        /// <summary>Puts the camera at a position and rotation at once, without damping.</summary>
        public void ForceCameraPosition(Vector3 pos, Quaternion rot)
        {
            transform.position = pos;
            transform.rotation = rot;
        }

        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            T existing = GetCinemachineComponent<T>();
            return existing != null ? existing : gameObject.AddComponent<T>();
        }

        public void DestroyCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            T existing = GetCinemachineComponent<T>();
            if (existing != null)
            {
                Destroy(existing);
            }
        }

        internal override void UpdateCameraState()
        {
            foreach (CinemachineComponentBase component in GetComponentsInChildren<CinemachineComponentBase>(true))
            {
                if (component.enabled)
                {
                    component.MutateCameraState(this);
                }
            }
            if (m_LookAt != null)
            {
                transform.LookAt(m_LookAt.position);
            }
        }
    }

    public abstract class CinemachineComponentBase : MonoBehaviour
    {
        public CinemachineVirtualCameraBase VirtualCamera => GetComponentInParent<CinemachineVirtualCameraBase>();

        public Transform FollowTarget => VirtualCamera?.Follow;

        public Transform LookAtTarget => VirtualCamera?.LookAt;

        internal virtual void MutateCameraState(CinemachineVirtualCamera vcam)
        {
        }
    }

    public class CinemachineTransposer : CinemachineComponentBase
    {
        public enum BindingMode
        {
            LockToTargetOnAssign,
            LockToTargetWithWorldUp,
            LockToTargetNoRoll,
            LockToTarget,
            WorldSpace,
            SimpleFollowWithWorldUp,
        }

        public BindingMode m_BindingMode = BindingMode.LockToTargetWithWorldUp;

        public Vector3 m_FollowOffset = new Vector3(0f, 0f, -10f);

        public float m_XDamping = 1f;

        public float m_YDamping = 1f;

        public float m_ZDamping = 1f;

        /// <summary>Puts the camera at the target plus the offset (damping is not simulated).</summary>
        internal override void MutateCameraState(CinemachineVirtualCamera vcam)
        {
            if (vcam.Follow != null)
            {
                vcam.transform.position = vcam.Follow.position + m_FollowOffset;
            }
        }
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, 2f);

        public bool m_IgnoreTimeScale;

        [NonSerialized]
        private CinemachineVirtualCameraBase live;

        [NonSerialized]
        private float blendElapsed;

        [NonSerialized]
        private float blendDuration;

        [NonSerialized]
        private Vector3 blendFromPosition;

        [NonSerialized]
        private Quaternion blendFromRotation;

        /// <summary>The enabled virtual camera of highest priority (the most recently enabled or prioritized among equals).</summary>
        public ICinemachineCamera ActiveVirtualCamera => CinemachineVirtualCameraBase.EnabledCameras
            .Where(c => c != null && c.isActiveAndEnabled)
            .OrderByDescending(c => c.Priority)
            .ThenByDescending(c => c.activationStamp)
            .FirstOrDefault();

        public bool IsBlending => blendElapsed < blendDuration;

        public Camera OutputCamera => GetComponent<Camera>();

        public bool IsLive(ICinemachineCamera vcam) => vcam != null && ActiveVirtualCamera == vcam;

        private void LateUpdate()
        {
            CinemachineVirtualCameraBase active = ActiveVirtualCamera as CinemachineVirtualCameraBase;
            if (active == null)
            {
                return;
            }
            active.UpdateCameraState();
            if (active != live)
            {
                blendDuration = live == null ? 0f : m_DefaultBlend.BlendTime;
                blendElapsed = 0f;
                blendFromPosition = transform.position;
                blendFromRotation = transform.rotation;
                live = active;
            }
            else
            {
                blendElapsed += m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            }
            Camera output = OutputCamera;
            if (output != null && active is CinemachineVirtualCamera vcam)
            {
                output.fieldOfView = vcam.m_Lens.FieldOfView;
                output.orthographicSize = vcam.m_Lens.OrthographicSize;
            }
            if (IsBlending)
            {
                float t = m_DefaultBlend.Evaluate(blendElapsed / blendDuration);
                transform.position = Vector3.Lerp(blendFromPosition, active.transform.position, t);
                transform.rotation = Quaternion.Slerp(blendFromRotation, active.transform.rotation, t);
            }
            else
            {
                transform.position = active.transform.position;
                transform.rotation = active.transform.rotation;
            }
        }
    }

    [Serializable]
    public class CinemachineImpulseDefinition
    {
        public int m_ImpulseChannel = 1;

        public float m_ImpulseDuration = 0.2f;

        public float m_AmplitudeGain = 1f;

        public float m_FrequencyGain = 1f;

        public float m_DissipationDistance = 100f;
    }

    /// <summary>An impulse that a source generated: where, with which velocity, at what time, after which definition.</summary>
    public struct GeneratedImpulse
    {
        public Vector3 Position;
        public Vector3 Velocity;
        public float Time;
        public CinemachineImpulseDefinition Definition;
    }

    public class CinemachineImpulseSource : MonoBehaviour
    {
        public CinemachineImpulseDefinition m_ImpulseDefinition = new CinemachineImpulseDefinition();

        public Vector3 m_DefaultVelocity = Vector3.down;

        [NonSerialized]
        private readonly List<GeneratedImpulse> generated = new List<GeneratedImpulse>();

        /// <summary>Every impulse this source generated, in order.</summary>
        public IReadOnlyList<GeneratedImpulse> GeneratedImpulses => generated;

        public void GenerateImpulse() => GenerateImpulseAt(transform.position, m_DefaultVelocity);

        public void GenerateImpulse(float force) => GenerateImpulseAt(transform.position, m_DefaultVelocity * force);

        public void GenerateImpulse(Vector3 velocity) => GenerateImpulseAt(transform.position, velocity);

        public void GenerateImpulseWithForce(float force) => GenerateImpulse(force);

        public void GenerateImpulseWithVelocity(Vector3 velocity) => GenerateImpulse(velocity);

        public void GenerateImpulseAt(Vector3 position, Vector3 velocity) =>
            generated.Add(new GeneratedImpulse { Position = position, Velocity = velocity, Time = UnityEngine.Time.time, Definition = m_ImpulseDefinition });
    }
}
