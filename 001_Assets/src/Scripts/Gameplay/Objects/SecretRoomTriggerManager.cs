/*
 * Fades a secret room's wall when the simulation reports that this view's trigger entity was
 * discovered. The wall material's alpha moves from MaxAlpha to MinAlpha over FadeOutTime seconds
 * through a MaterialPropertyBlock.
 */
using UnityEngine;

using Quantum;

public class SecretRoomTriggerManager : MonoBehaviour
{
    public GameObject WallMesh;

    public EntityView View;

    public string AlphaShaderProperty = "_Alpha";
    public float FadeOutTime = 0.5f;

    public float MaxAlpha = 1f;
    public float MinAlpha = 0.75f;

    private Renderer wallMeshRenderer;
    private MaterialPropertyBlock mpb;

    private bool fadingOut = false;
    /// <summary>
    /// Overwritten with FadeOutTime when the fade starts.
    /// </summary>
    private float fadeOutTimer = 1.5f;

    private int alphaPropertyID = -1;

    private void Awake()
    {
        QuantumEvent.Subscribe<EventOnSecretRoomDiscovered>(listener: this, handler: OnSecretRoomDiscovered);

        alphaPropertyID = Shader.PropertyToID(AlphaShaderProperty);

        // Without a WallMesh no renderer or block exists, and Update then only runs the timer.
        if (WallMesh != null)
        {
            wallMeshRenderer = WallMesh.GetComponent<Renderer>();

            mpb = new MaterialPropertyBlock();
        }
    }

    private void Update()
    {
        if (fadingOut)
        {
            fadeOutTimer -= Time.deltaTime;

            if (fadeOutTimer <= 0f)
            {
                fadingOut = false;
            }

            if (wallMeshRenderer != null)
            {
                wallMeshRenderer.GetPropertyBlock(mpb, 0);

                // Progress runs from 0 to 1 as the timer falls to 0. With the defaults, 0.25 s
                // left gives 0.5 and an alpha of 0.875. The frame where the timer passes 0 still
                // applies MinAlpha, because InverseLerp clamps.
                float lerp = Mathf.InverseLerp(FadeOutTime, 0f, fadeOutTimer);

                float alpha = Mathf.Lerp(MaxAlpha, MinAlpha, lerp);

                mpb.SetFloat(alphaPropertyID, alpha);

                wallMeshRenderer.SetPropertyBlock(mpb);
            }
        }
    }

    private void OnSecretRoomDiscovered(EventOnSecretRoomDiscovered callback)
    {
        // Discoveries of other trigger entities are ignored.
        if (callback.TriggerEntity != View.EntityRef)
            return;

        fadingOut = true;
        fadeOutTimer = FadeOutTime;
    }
}
