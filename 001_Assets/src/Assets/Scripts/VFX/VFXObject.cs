/*
 * A pooled visual effect: on Awake it gathers its particle systems, saves their default simulation
 * speeds and its local transform, then hides itself. Play chooses a parent, applies position,
 * rotation and scale overrides or restores the saved values, shows the object and starts the first
 * particle system. Stop, or Update once that system has finished, moves it back to its original
 * parent and hides it again. Pause zeroes every system's simulation speed on the next LateUpdate,
 * and Resume, which Play and Stop also call, restores the saved speeds.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

public class VFXObject : StellarMonoBehaviour
{
    public HashString ID;

    [ReadOnlyField]
    public ParticleSystem[] ParticleSystems = new ParticleSystem[] { };

    private float[] defaultSimulationSpeeds = new float[] { };

    [HideInInspector]
    public EntityRef Entity;
    public int OwnerIndex { get; set; }

    private bool pause;

    private Vector3 initialPosition;
    private Vector3 initialRotation;
    private Vector3 initialScale;

    private Transform originalParent;

    private void Awake()
    {
        if (ParticleSystems.Length == 0)
        {
            ParticleSystems = GetComponentsInChildren<ParticleSystem>(true);
        }

        // This array runs parallel to ParticleSystems by index; a null entry is logged and its
        // slot stays at 0.
        defaultSimulationSpeeds = new float[ParticleSystems.Length];
        for (int particleIndex = 0; particleIndex < ParticleSystems.Length; particleIndex++)
        {
            if (ParticleSystems[particleIndex] == null)
            {
                Debug.LogError("Null particle systems on VFX Object " + gameObject.name);
            }
            else
            {
                defaultSimulationSpeeds[particleIndex] = ParticleSystems[particleIndex].main.simulationSpeed;
            }
        }

        // Saved as local values so Play can restore them whenever it gets no override.
        initialPosition = transform.localPosition;
        initialRotation = transform.localEulerAngles;
        initialScale = transform.localScale;

        originalParent = transform.parent;
        
        // The effect starts hidden and appears only through Play.
        gameObject.SetActive(false);
    }

    private void Update()
    {
        // Liveness is judged by the first system together with its children.
        if (ParticleSystems.Length > 0 && ParticleSystems[0].IsAlive(true) == false)
        {
            transform.SetParent(originalParent);
            gameObject.SetActive(false);
        }
    }

    private void LateUpdate()
    {
        // The flag works once: speeds stay at zero after it clears, until Resume sets them back.
        if (pause)
        {
            for (int particleIndex = 0; particleIndex < ParticleSystems.Length; particleIndex++)
            {
                var particleSystem = ParticleSystems[particleIndex];

                var main = particleSystem.main;
                main.simulationSpeed = 0f;
            }

            pause = false;
        }
    }
    
    public void Play(EntityRef entity, VFXPlayAttributes playAttributes)
    {
        Entity = entity;
        
        if (playAttributes.KeepFinalPosition)
        {
            // Detached, the effect keeps its world placement when the old parent moves.
            transform.SetParent(null);
        }
        else
        {
            transform.SetParent(originalParent);
        }
        
		if (playAttributes.OverridePosition)
        {
            if (playAttributes.IsGlobalPosition)
            {
                transform.position = playAttributes.Position.ToUnityVector3();
            }
            else
            {
                transform.localPosition = playAttributes.Position.ToUnityVector3();
            }
        }
        else if (playAttributes.KeepFinalPosition && originalParent != null)
        {
            // The saved local position is turned into a world point through the original parent,
            // so the detached effect appears where it would have been while parented.
            transform.position = originalParent.TransformPoint(initialPosition);
        }
        else
        {
            transform.localPosition = initialPosition;
        }

        if (playAttributes.OverrideRotation)
        {
            // Rotation overrides are set in world space, while position overrides follow
            // IsGlobalPosition.
            transform.eulerAngles = playAttributes.Rotation.ToUnityVector3();
        }
        else
        {
            transform.localEulerAngles = initialRotation;
        }

        if (playAttributes.OverrideScale)
        {
            transform.localScale = playAttributes.Scale.ToUnityVector3();
        }
        else
        {
            transform.localScale = initialScale;
        }
        
        if (playAttributes.LookAtWorldCenter == true)
        {
            // This points the Z rotation at the world origin in the XY plane; from (1, 0) the
            // direction is (-1, 0), Atan2(0, -1) is pi, so the angle is 180 degrees.
            var direction = Vector2.zero - (Vector2)transform.position;
            Photon.Deterministic.FP angle = Mathf.Atan2(direction.y, direction.x).ToFP() * Photon.Deterministic.FP.Rad2Deg;
            transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, angle.AsFloat);
        }
        
        if (playAttributes.LookAtCamera == true)
        {
            transform.LookAt(cameraSystem.Camera.transform);
        }
        
        OwnerIndex = entity.Index;

        gameObject.SetActive(true);
        // Resume undoes any earlier pause before the effect plays.
        Resume();

        if (ParticleSystems.Length > 0)
        {
            ParticleSystems[0].Play();
        }
    }

    public void Stop(VFXStopAttributes stopAttributes)
    {
        // OwnerIndex is cleared even when the object is already inactive and nothing else happens.
        OwnerIndex = -1;

        if (gameObject.activeSelf == false)
        {
            return;
        }
		
        Resume();

        if (stopAttributes.StopParticles && ParticleSystems.Length > 0)
        {
            ParticleSystems[0].Stop(true);
        }

        if (stopAttributes.DeactivateGameObject)
        {
            transform.SetParent(originalParent);
            gameObject.SetActive(false);
        }

        // This is checked last, so it overrides the reparenting done by DeactivateGameObject.
        if (stopAttributes.KeepFinalPosition)
        {
            transform.SetParent(null);
        }
    }

    public void Pause()
    {
        pause = true;
    }

    public void Resume()
    {
        for (int particleIndex = 0; particleIndex < ParticleSystems.Length; particleIndex++)
        {
            var particleSystem = ParticleSystems[particleIndex];

            var main = particleSystem.main;
            // This relies on defaultSimulationSpeeds having been sized in Awake to match
            // ParticleSystems.
            main.simulationSpeed = defaultSimulationSpeeds[particleIndex];
        }
    }
}
