/*
 * Shows as many children of Source as a frame count needs, one per 20 frames with a minimum span
 * of 140, and sets the timeline slider's maximum to match. It then widens each listed rect to
 * Source's width plus its padding, and sizes FillBackground to the share of that width the frames
 * cover.
 */
using Quantum;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RectTransformHorizontalExpander : MonoBehaviour
{ 
    [System.Serializable]
    private struct RectPadding
    {
        public RectTransform Transform;
        public float Padding;
    }

    public RectTransform Source;
    public Slider Timeline;
    public RectTransform FillBackground;
    public float FillPadding = 0;

    [SerializeField]
    private List<RectPadding> rects;

    public void UpdateSize(int frames)
    {
        var newAmount = frames <= 140 ? 140 : frames;

        for (int i = 0; i < Source.childCount; ++i)
        {
            // The check rises with i, so the active children form a prefix and maxValue ends as 20
            // times the last active index; for 150 frames children 0 to 8 are shown and maxValue
            // is 160, given enough children.
            if (20 * (i - 1) < newAmount)
            {
                Timeline.maxValue = 20 * i;
                Source.GetChild(i).gameObject.SetActive(true);
            }
            else { Source.GetChild(i).gameObject.SetActive(false); }
        }
     
        // Rebuilding now makes Source.rect.width reflect the children just toggled before it is
        // read below.
        LayoutRebuilder.ForceRebuildLayoutImmediate(Source);

        foreach(var rec in rects)
        {
            var finalWidth = rec.Padding + Source.rect.width;
            rec.Transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, finalWidth);
        }

        // Example: a width of 800, FillPadding 0, maxValue 160 and 150 frames give a fill width of
        // 750.
        var finalFillWidth = (FillPadding + Source.rect.width) / Timeline.maxValue * frames;
        FillBackground.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, finalFillWidth);
    }
}
