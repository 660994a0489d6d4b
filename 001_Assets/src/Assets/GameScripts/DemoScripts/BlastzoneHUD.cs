/*
 * Drives the blastzone HUD from Quantum simulation events. It narrows a fire mask shader as the
 * blastzone shrinks, shows and colours a bomb countdown, and plays explosions where characters are
 * knocked out. Initialization subscribes the handlers, and Start, Initialization and
 * ResetBlastzone each make sure an explosion handler exists and switch the explosion camera off.
 * The handler and its camera updater are created from a prefab the first time the
 * explosionsHandler property is read. A knockout turns the explosion camera and output image on,
 * and a coroutine turns them off after fifteen seconds unless a reset, a race end or a new
 * knockout stops or restarts it first.
 */
using System.Collections;
using Quantum;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BlastzoneHUD : SRMonoBehaviour
{
    public GameObject ExplosionHandlerPrefab;
    [HideInInspector]
    public BlastzoneExplosionCameraUpdater ExplosionCameraUpdater;
    
    // Camera activation duration constant
    private const float ExplosionCameraMaxDuration = 15f;
    /// <summary>
    /// Handle of the pending auto-disable coroutine, or null when none is pending; each stop path
    /// clears it so a later knockout starts a fresh timer.
    /// </summary>
    private Coroutine disableExplosionCameraCoroutine;

    [Header("Data")]
    public Color WarningColor;
    public Color DefaultColor;
    public int TimerWarningThreshold;
    public int TimerCriticalThreshold;
    public HashString ExplosionCameraShakePreset;
    public float VFXBoundsMargin;
    public float MinBlastzonePercentage;
    public float MaxBlastzonePercentage;
    public float MinBlastzonePercentageOffset;
    public float MaxBlastzonePercentageOffset;
    public AnimationCurve BlastzoneOffsetInterpolationCurve;

    [Header("Elements")]
    public Canvas Canvas;
    public CanvasScaler CanvasScaler;
    public RectTransform CanvasRectTransform;
    public Image BlastzoneImage;
    public Material BlastzoneFireMaterial;
    public Animator TimerAnimator;
    public GameObject TimerGlow;
    public TMP_Text TimerText;

    /// <summary>
    /// Once set, neither the timer path nor the knockout path starts the screen-wide explosion
    /// chain again; no method in this class clears it.
    /// </summary>
    public bool IsSuddenDeathTriggered;

    [Header("Debug")]
    public bool ShowCameraBounds;
    public Vector2 CameraBoundsDebugOffset;
    public string MaskSizeParamID = "_MaskSize";
    public float MaskSizePercentageOffset = 0.1f;

    /// <summary>
    /// Stays -1 until Awake turns MaskSizeParamID into a shader property ID;
    /// SetBlastzoneSizePercentage writes the mask value through it.
    /// </summary>
    private int maskSizeParamIndex = -1;

    // Bomb Timer Control
    private bool bombTimerActive;
    private bool bombTimerTriggered;
    private bool warningActive;

    private bool matchEnded = false;
    BlastzoneExplosionsHandler _explosionsHandler;
    private RawImage explosionOutputImage;
    /// <summary>
    /// Reading this property creates the handler on demand: when the backing field is null it
    /// instantiates ExplosionHandlerPrefab and takes the camera updater from the new object's
    /// children, inactive ones included, so both references are filled together.
    /// </summary>
    private BlastzoneExplosionsHandler explosionsHandler
    {
        get
        {
            if (_explosionsHandler == null)
            {
                var explosionsGO = GameObject.Instantiate(ExplosionHandlerPrefab);
                _explosionsHandler = explosionsGO.GetComponent<BlastzoneExplosionsHandler>();
                ExplosionCameraUpdater = explosionsGO.GetComponentInChildren<BlastzoneExplosionCameraUpdater>(true);
            }
            return _explosionsHandler;
        }
        set
        {
            _explosionsHandler = value;
        }
    }

    void Awake()
    {
        // Caching the ID avoids a string lookup on every material update.
        maskSizeParamIndex = Shader.PropertyToID(MaskSizeParamID);
        
        Transform explosionImage = transform.Find("BlastzoneExplosionOutputTexture");
        if (explosionImage != null)
        {
            explosionOutputImage = explosionImage.GetComponent<RawImage>();
            // The explosion output stays hidden until a knockout shows it.
            explosionImage.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        // ResetBlastzone already reads explosionsHandler, so the handler exists by the time the
        // check below runs.
        ResetBlastzone();

        // make sure the handler exists!
        if (explosionsHandler == null)
        {
            var explosionsGO = GameObject.Instantiate(ExplosionHandlerPrefab);
            explosionsHandler = explosionsGO.GetComponent<BlastzoneExplosionsHandler>();
            ExplosionCameraUpdater = explosionsGO.GetComponentInChildren<BlastzoneExplosionCameraUpdater>(true);
        }
        // The updater can be found while its object is inactive; it is forced off here so it runs
        // only after a knockout.
        if (ExplosionCameraUpdater != null)
        {
            ExplosionCameraUpdater.gameObject.SetActive(false);
        }
    }

    public void Initialization()
    {
        matchEnded = false;
        
        // make sure the handler exists!
        if (explosionsHandler == null)
        {
            var explosionsGO = GameObject.Instantiate(ExplosionHandlerPrefab);
            explosionsHandler = explosionsGO.GetComponent<BlastzoneExplosionsHandler>();
            ExplosionCameraUpdater = explosionsGO.GetComponentInChildren<BlastzoneExplosionCameraUpdater>(true);
        }
        
        // Stop current coroutine if explosion killed the player
        if (disableExplosionCameraCoroutine != null)
        {
            StopCoroutine(disableExplosionCameraCoroutine);
            disableExplosionCameraCoroutine = null;
        }
        
        // Start disabled to reset this element's status
        if (ExplosionCameraUpdater != null)
        {
            ExplosionCameraUpdater.gameObject.SetActive(false);
        }

        // Each handler is registered with this component as listener, so the simulation drives the
        // mask, the countdown, knockout explosions, and hiding on race end or round reset.
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventUpdateBlastzone>(this, OnUpdateBlastzone);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventUpdateBlastzoneTimer>(this, OnUpdateBlastzoneTimer);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventCharacterKnockout>(this, OnCharacterKnockout);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventNotifyRaceEnd>(this, OnRaceEnd);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventOnResetRaceRound>(this, OnResetRaceRound);
    }

    private void OnRaceEnd(EventNotifyRaceEnd callback)
    {
        // Set before hiding, so knockout events that arrive after the race end are ignored until
        // Initialization or ResetBlastzone clears the flag.
        matchEnded = true;
        HideExplosionOutput();
    }
    
    private void OnResetRaceRound(EventOnResetRaceRound callback)
    {
        HideExplosionOutput();
    }
    
    public void HideExplosionOutput()
    {
        // Stop current coroutine if explosion killed the player
        if (disableExplosionCameraCoroutine != null)
        {
            StopCoroutine(disableExplosionCameraCoroutine);
            disableExplosionCameraCoroutine = null;
        }
        
        // Start disabled to reset this element's status
        if (ExplosionCameraUpdater != null)
        {
            ExplosionCameraUpdater.gameObject.SetActive(false);
        }
        
        Transform explosionImage = transform.Find("BlastzoneExplosionOutputTexture");
        if (explosionImage != null)
        {
            explosionOutputImage = explosionImage.GetComponent<RawImage>();
            explosionImage.gameObject.SetActive(false);
        }
    }
    
    
    public void ResetBlastzone()
    {
        matchEnded = false;
        
        // make sure the handler exists!
        if (explosionsHandler == null)
        {
            var explosionsGO = GameObject.Instantiate(ExplosionHandlerPrefab);
            explosionsHandler = explosionsGO.GetComponent<BlastzoneExplosionsHandler>();
            ExplosionCameraUpdater = explosionsGO.GetComponentInChildren<BlastzoneExplosionCameraUpdater>(true);
        }

        // Stop current coroutine if explosion killed the player
        if (disableExplosionCameraCoroutine != null)
        {
            StopCoroutine(disableExplosionCameraCoroutine);
            disableExplosionCameraCoroutine = null;
        }

        // Start disabled to reset this element's status
        if (ExplosionCameraUpdater != null)
        {
            ExplosionCameraUpdater.gameObject.SetActive(false);
        }
        // A ratio of 1 means the blastzone spans the whole camera view, which puts the fire mask
        // back to its full-view value.
        SetBlastzoneSizePercentage(1);

    }

    void OnUpdateBlastzone(EventUpdateBlastzone callback)
    {
        // The ratio is the blastzone width over the active camera view width, converted from fixed
        // point; a 15-wide blastzone in a 20-wide view gives 0.75.
        float newPercentage = (callback.BlastzoneRect.Width / stellarCameraSystem.ActiveCamera.CameraView.Width).AsFloat;
        SetBlastzoneSizePercentage(newPercentage);
    }

    void SetBlastzoneSizePercentage(float percentage)
    {
        // InverseLerp runs from Max to Min and clamps to 0..1, so t is 0 at or above
        // MaxBlastzonePercentage and 1 at or below MinBlastzonePercentage. With Max 1, Min 0.5,
        // offsets 0 and 0.1 and a linear curve, a percentage of 0.75 gives t 0.5, an offset of
        // 0.05 and a mask size of 0.70.
        float t = Mathf.InverseLerp(MaxBlastzonePercentage, MinBlastzonePercentage, percentage);
        float maskSizeOffset = Mathf.Lerp(MinBlastzonePercentageOffset, MaxBlastzonePercentageOffset, BlastzoneOffsetInterpolationCurve.Evaluate(t));
        BlastzoneFireMaterial.SetFloat(maskSizeParamIndex, percentage - maskSizeOffset);
    }

    void OnUpdateBlastzoneTimer(EventUpdateBlastzoneTimer callback)
    {
        // The cast truncates toward zero, so 4.7 shows as 4 and anything between -1 and 1 becomes
        // 0 and takes the else branch.
        int countdown = (int)callback.Countdown.AsFloat;
        if (countdown > 0)
        {
            if (!bombTimerActive)
            {
                TimerAnimator.SetTrigger("Show");
                bombTimerActive = true;
            }
            // Thresholds are matched by exact equality, so each effect fires only if the countdown
            // lands on that whole number. With a warning threshold of 5, the glow starts at 6 and
            // the text turns WarningColor at 5.
            if (countdown == TimerWarningThreshold + 1 && !warningActive)
            {
                TimerAnimator.SetTrigger("WarningGlow");
                warningActive = true;
            }
            if (countdown == TimerWarningThreshold)
            {
                TimerText.color = WarningColor;
            }
            if (countdown == TimerCriticalThreshold)
            {
                // Reaching the critical value arms the explosion that runs when the countdown
                // reaches zero; a countdown that skips this value never arms it.
                bombTimerTriggered = true;
            }
            TimerText.text = countdown.ToString();
        }
        else
        {
            // Only an armed timer that has not yet caused sudden death fires the screen explosion
            // chain, and setting IsSuddenDeathTriggered keeps it from firing again on later zero
            // updates.
            if (!IsSuddenDeathTriggered && bombTimerActive && bombTimerTriggered)
            {
				TimerText.text = countdown.ToString();
				TimerAnimator.SetTrigger("Hide");
                explosionsHandler.ScreenExplosion.TriggerScreenExplosionsChain();
                IsSuddenDeathTriggered = true;
                warningActive = false;
            }
            // An unarmed timer just hides at zero, with no explosion.
            if (!bombTimerTriggered && bombTimerActive)
            {
                TimerAnimator.SetTrigger("Hide");
            }
        }
    }

    public void ResetBombTimer()
    {
        // IsSuddenDeathTriggered is not part of this reset.
        TimerText.color = DefaultColor;
        bombTimerTriggered = false;
        warningActive = false;
        bombTimerActive = false;
    }
    
    public void OnCharacterKnockout(EventCharacterKnockout callback)
    {
        // Knockouts after the race end produce no explosion, camera window or shake.
        if(matchEnded) return;
        
        // make sure the reference exists! OnCharacterKnockout might be called outside of the match,
        // when ResetBlastzone/Initialization is not called to initialize things
        if (explosionsHandler == null)
        {
            var explosionsGO = GameObject.Instantiate(ExplosionHandlerPrefab);
            explosionsHandler = explosionsGO.GetComponent<BlastzoneExplosionsHandler>();
            ExplosionCameraUpdater = explosionsGO.GetComponentInChildren<BlastzoneExplosionCameraUpdater>(true);
            // Start disabled to reset this element's status
            if (ExplosionCameraUpdater != null)
            {
                ExplosionCameraUpdater.gameObject.SetActive(false);
            }
        }
        // If the initialization process didn't finish, return to avoid errors
        if (explosionsHandler == null)
        {
            return;
        }

        // Starts or restarts the fifteen-second window in which the explosion camera renders.
        EnableExplosionCamera();
        
        Transform explosionImage = transform.Find("BlastzoneExplosionOutputTexture");
        if (explosionImage != null)
        {
            explosionOutputImage = explosionImage.GetComponent<RawImage>();
            explosionImage.gameObject.SetActive(true);
        }
        
        Vector3 worldPos = callback.KnockedCharacterPosition.ToUnityVector3();
        Vector3 screenPos = stellarCameraSystem.Camera.WorldToScreenPoint(worldPos);
        Vector2 canvasPos;
        // With a null camera the screen point is converted as for an overlay canvas, giving a
        // point in the canvas rect's local space measured from its pivot.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(CanvasRectTransform, screenPos, null, out canvasPos);
        // Dividing by the canvas size turns the point into a fraction of the canvas; on a 1920 by
        // 1080 canvas, a local point of (480, -270) becomes (0.25, -0.25).
        Vector2 ratioPos = new Vector2(canvasPos.x / CanvasRectTransform.sizeDelta.x, canvasPos.y / CanvasRectTransform.sizeDelta.y);
        
        Vector2 finalPos = explosionsHandler.FromRatioToLocalPosition(ratioPos);
        explosionsHandler.StartSingleExplosion(finalPos);
        
        // A knockout flagged with ScreenExplosion can start sudden death early, with the chain
        // centred on the knockout, and then hides the countdown if it was showing.
        if (callback.ScreenExplosion && !IsSuddenDeathTriggered)
        {
            if (explosionsHandler.ScreenExplosion != null)
            {
                explosionsHandler.ScreenExplosion.TriggerScreenExplosionsChain(finalPos);
            }
            IsSuddenDeathTriggered = true;
            if (bombTimerActive)
            {
                TimerAnimator.SetTrigger("Hide");
            }
        }
        
        (stellarCameraSystem.ActiveCamera as SpeedRunnersCamera).PlayCameraShake(ExplosionCameraShakePreset.Hash);
    }
    
    private void EnableExplosionCamera()
    {
        if (ExplosionCameraUpdater == null)
        {
            return;
        }
        
        if (!ExplosionCameraUpdater.gameObject.activeSelf)
        {
            ExplosionCameraUpdater.gameObject.SetActive(true);
        }

        if (explosionOutputImage != null)
        {
            explosionOutputImage.gameObject.SetActive(true);
        }

        // Stopping the earlier coroutine before starting a new one means repeated knockouts extend
        // the window instead of letting an older timer switch the camera off early.
        if (disableExplosionCameraCoroutine != null)
        {
            StopCoroutine(disableExplosionCameraCoroutine);
        }
        
        // Start coroutine to disable the updater after a delay
        disableExplosionCameraCoroutine = StartCoroutine(DisableExplosionCameraAfterDelay(ExplosionCameraMaxDuration));
    }
    
    // Coroutine that waits for a delay and then disables the explosion camera
    private IEnumerator DisableExplosionCameraAfterDelay(float delay)
    {
        // WaitForSeconds uses scaled time, so a lowered time scale also delays the shutdown.
        yield return new WaitForSeconds(delay);
        
        // Disable both the updater and the output image
        if (ExplosionCameraUpdater != null)
        {
            ExplosionCameraUpdater.gameObject.SetActive(false);
        }
        if (explosionOutputImage != null)
        {
            explosionOutputImage.gameObject.SetActive(false);
        }
        
        // Clearing the handle marks that no shutdown is pending, so later stop calls skip it.
        disableExplosionCameraCoroutine = null;
        
        Transform explosionImage = transform.Find("BlastzoneExplosionOutputTexture");
        if (explosionImage != null)
        {
            explosionOutputImage = explosionImage.GetComponent<RawImage>();
            explosionImage.gameObject.SetActive(false);
        }
    }
}
