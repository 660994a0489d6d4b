/*
 * Wrapping carousel of betting chips. Next and Previous move a target offset by one spacing and
 * select the new chip. Update eases the current offset toward that target, then places, scales and
 * reorders each element by its distance from the center.
 */
using System.Collections.Generic;
using UnityEngine;

public class BettingAmountSelector : SRMonoBehaviour
{
    public List<BettingChipSelector> Elements;
    
    public float AnimationSpeed = 10f;
    public float ElementSpacing = 300f;
    public float SelectedScale = 1.2f;
    public float UnselectedScale = 0.7f;

    private float currentOffset = 0f;
    private float targetOffset = 0f;
    private float totalWidth;
    private int currentItemIndex;

    /// <summary>
    /// totalWidth is the wrap period: with 5 elements at 300 spacing it is 1500, so positions wrap
    /// within -750 to 750.
    /// </summary>
    void Start()
    {
       totalWidth = Elements.Count * ElementSpacing;
       currentItemIndex = 0;
       targetOffset = 0f;
       currentOffset = 0f;
    }

    void Update()
    {
        currentOffset = Mathf.Lerp(currentOffset, targetOffset, Time.deltaTime * AnimationSpeed);

        // Snapping once within 0.01 stops the lerp from approaching the target forever.
        if (Mathf.Abs(currentOffset - targetOffset) < 0.01f)
            currentOffset = targetOffset;

        for (int i = 0; i < Elements.Count; i++)
        {
            // Element i sits at i*spacing plus the offset, wrapped into [-totalWidth/2,
            // totalWidth/2). For example, with i=4, offset 0 and 5×300, 1200+750=1950 repeats to
            // 450, and minus 750 gives -300, so the last element sits left of the first.
            float center = Mathf.Repeat(i * ElementSpacing + currentOffset + totalWidth / 2f, totalWidth) - totalWidth / 2f;
            
            Elements[i].RectTransform.anchoredPosition = new Vector2(center, 0f);

            float distanceToCenter = Mathf.Abs(center);
            // t is 1 at the center and drops to 0 one spacing away, so only a chip near the center
            // nears SelectedScale.
            float t = Mathf.Clamp01(1f - distanceToCenter / ElementSpacing);
            Elements[i].RectTransform.localScale = Vector3.one * Mathf.Lerp(UnselectedScale, SelectedScale, t);

            // Moving near-centered elements to the last sibling draws them on top of the others.
            if (t > 0.8f)
                Elements[i].RectTransform.SetAsLastSibling();
        }
    }

    public void Next()
    {
        targetOffset -= ElementSpacing;
        NormalizeTarget();

        currentItemIndex = (currentItemIndex + 1) % Elements.Count;
        Elements[currentItemIndex].ElementSelected();
    }
    
    public void Previous()
    {
        targetOffset += ElementSpacing;
        NormalizeTarget();

        currentItemIndex = (currentItemIndex - 1 + Elements.Count) % Elements.Count;
        Elements[currentItemIndex].ElementSelected();
    }

    /// <summary>
    /// Wraps the target into the same range, then shifts the current offset by a full width when
    /// the gap exceeds half a width. The lerp then takes the short way around instead of sweeping
    /// across the whole row.
    /// </summary>
    private void NormalizeTarget()
    {
        targetOffset = Mathf.Repeat(targetOffset + totalWidth / 2f, totalWidth) - totalWidth / 2f;

        if (targetOffset - currentOffset > totalWidth / 2f)
            currentOffset += totalWidth;

        if (targetOffset - currentOffset < -totalWidth / 2f)
            currentOffset -= totalWidth;
    }
}
