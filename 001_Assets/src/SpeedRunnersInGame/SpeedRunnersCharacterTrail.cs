/*
 * Switches a trail's particle systems and trail renderers on or off together, tracking state so
 * repeated Enable or Disable calls do nothing.
 */
using UnityEngine;

public class SpeedRunnersCharacterTrail : SRMonoBehaviour
{
    public ParticleSystem[] ParticleSystems = new ParticleSystem[0];
    public TrailRenderer[] TrailRenderers = new TrailRenderer[0];

    private bool isEnabled = false;
    
    private void Start()
    {
        // Forced so every emitter stops at start even though isEnabled already reads false.
        Disable(true);
    }

    public void Enable()
    {
        if (isEnabled)
        {
            return;
        }
        isEnabled = true;

        for (int i = 0; i < ParticleSystems.Length; i++)
        {
            ParticleSystems[i].Play();
        }
        
        for (int i = 0; i < TrailRenderers.Length; i++)
        {
            TrailRenderers[i].emitting = true;
        }
    }
    
    public void Disable(bool force = false)
    {
        // force skips the state check, stopping emitters even when the trail is already marked
        // disabled.
        if (!force)
        {
            if (!isEnabled)
            {
                return;
            }
        }
        isEnabled = false;
        
        if (ParticleSystems != null)
        {
            for (int i = 0; i < ParticleSystems.Length; i++)
            {
                ParticleSystems[i].Stop();
            }
        }

        for (int i = 0; i < TrailRenderers.Length; i++)
        {
            TrailRenderers[i].emitting = false;
        }
    }
}
