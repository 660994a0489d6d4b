/*
 * Plays a ring of screen explosions that starts at the child effect nearest a point and spreads
 * both ways until the two chains meet opposite it. Awake caches the children for the nearest-child
 * search. The nearest child fires at once, then two coroutines walk the child indices forward and
 * backward, enabling each next effect after a delay and playing a sound through the verified
 * frame. OnDestroy stops the stored coroutines.
 */
using System.Collections;
using Photon.Deterministic;
using Quantum;
using UnityEngine;

public class ScreenExplosionVFX : SRMonoBehaviour
{
    public Transform DefaultStartingVFX;
    public float DelayBetweenExplosion;
    /// <summary>
    /// Filled once in Awake with the direct children in hierarchy order; only the nearest-child
    /// search reads it, while the chains index children directly.
    /// </summary>
    private Transform[] transforms = new Transform[0];

    private Coroutine explosionChainCoroutine;
    private Coroutine rightChainCoroutine;
    private Coroutine leftChainCoroutine;

    void Awake()
    {
        var children = new System.Collections.Generic.List<Transform>();
        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            children.Add(transform.GetChild(i).GetComponent<Transform>());
        }

        transforms = children.ToArray();
    }

    public void TriggerScreenExplosionsChain()
    {
        Vector2 playerKnockoutPosition = DefaultStartingVFX.position;
        TriggerScreenExplosionsChain(playerKnockoutPosition);
    }

    public void TriggerScreenExplosionsChain(Vector2 playerKnockoutPosition)
    {
        // Trigger immediately at first
        int closestIndex = GetClosestVFXIndex(playerKnockoutPosition);

        // Start both chains from the same origin
        explosionChainCoroutine = StartCoroutine(ExplosionsChainCoroutine(closestIndex));
    }

    private int GetClosestVFXIndex(Vector2 knockoutPosition)
    {
        Vector3 knockoutPos = knockoutPosition;

        // Strict less-than keeps the first child on ties, and with no children the result stays 0.
        int closestIndex = 0;
        float minDistSqr = float.PositiveInfinity;

        for (int i = 0; i < transforms.Length; i++)
        {
            float distSqr = (transforms[i].localPosition - knockoutPos).sqrMagnitude;
            if (distSqr < minDistSqr)
            {
                minDistSqr = distSqr;
                closestIndex = i;
            }
        }

        return closestIndex;
    }

    private IEnumerator ExplosionsChainCoroutine(int startingVFXIndex)
    {
        // Always start by activating the closest explosion animation
        ActivateVFXAtIndex(startingVFXIndex);

        int count = transform.childCount;
        // Each side covers half the ring. With 8 children and start 2, both targets are 6: right
        // lights 3,4,5,6 and left lights 1,0,7,6, so the opposite child fires twice. With 7
        // children, right ends at 5 and left at 6.
        int targetRight = (startingVFXIndex + count / 2) % count;
        int targetLeft = (startingVFXIndex - count / 2 + count) % count;

        // Start both coroutines in sequence (but no delay between spawning)
        rightChainCoroutine = StartCoroutine(ScreenExplosionsChainDirection(startingVFXIndex, +1, targetRight));   // +1 == Right side
        leftChainCoroutine = StartCoroutine(ScreenExplosionsChainDirection(startingVFXIndex, -1, targetLeft));   // -1 == Left side

        yield break;
    }

    private IEnumerator ScreenExplosionsChainDirection(int startIndex, int step, int targetIndex)
    {
        int currentIndex = startIndex;
        // Stepping before the wait skips the already lit start child, so each new effect appears
        // DelayBetweenExplosion after the previous one.
        do
        {
            // Adding childCount before the modulo keeps the index non-negative when stepping by
            // -1, so 0 with 8 children becomes 7.
            currentIndex = (currentIndex + step + transform.childCount) % transform.childCount;

            yield return new WaitForSeconds(DelayBetweenExplosion);

            ActivateVFXAtIndex(currentIndex);
        } while (currentIndex != targetIndex);
    }

    private void ActivateVFXAtIndex(int index)
    {
        VFXObject vfxObject = transform.GetChild(index).GetComponent<VFXObject>();
        // The sound plays only when a verified frame exists, but the effect is enabled either way.
        var frame = stellarSimulationSystem.VerifiedFrame;
        if (frame != null)
        {
            var settings = frame.SimulationConfig.GetSpeedRunnersSettingsData(frame);
            frame.Events.PlaySFX(settings.SuddenDeathActivationSFX_ID, FPVector2.Zero, 0, false, EntityRef.None);
        }
        vfxObject.gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
        if (explosionChainCoroutine != null)
            StopCoroutine(explosionChainCoroutine);
        if (rightChainCoroutine != null)
            StopCoroutine(rightChainCoroutine);
        if (leftChainCoroutine != null)
            StopCoroutine(leftChainCoroutine);
    }

}
