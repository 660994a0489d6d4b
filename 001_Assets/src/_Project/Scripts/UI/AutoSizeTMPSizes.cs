/*
 * Picks a fixed width for a TextMeshPro label from its character count, using one of two threshold
 * and size sets chosen by largeCharacters. Update compares the text with the last value it saw, so
 * resizing runs only when the text changes. The chosen width is written into the LayoutElement,
 * and the layout is then marked for rebuild. Only the x component of each size vector is used.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[RequireComponent(typeof(TextMeshProUGUI), typeof(LayoutElement))]
public class AutoSizeTMPSizes : MonoBehaviour
{
    [Header("Character Count Thresholds")]
    public int smallThreshold = 35;
    public int mediumThreshold = 60;
	
    public int largeCharSmallThreshold = 35;
    public int largeCharMediumThreshold = 60;
	
    [Header("Fixed Sizes (Width, Height)")]
    public Vector2 smallDimensions = new Vector2(500, 250);
    public Vector2 mediumDimensions = new Vector2(1200, 250);
    public Vector2 largeDimensions = new Vector2(1900, 250);
	
	public Vector2 largeCharSmallDimensions = new Vector2(500, 250);
    public Vector2 largeCharMediumDimensions = new Vector2(1200, 250);
    public Vector2 largeCharLargeDimensions = new Vector2(1900, 250);

    private TextMeshProUGUI tmpText;
    private LayoutElement layoutElement;
    private RectTransform rectTransform;
    private string lastText;
	
	public bool largeCharacters;

    void Awake()
    {
        tmpText = GetComponent<TextMeshProUGUI>();
        rectTransform = GetComponent<RectTransform>();
        layoutElement = GetComponent<LayoutElement>();
    }

    void Update()
    {
        // Toggling largeCharacters on its own does not resize anything until the text changes.
        if (tmpText != null && tmpText.text != lastText)
        {
            lastText = tmpText.text;
            AdjustDimensions();
        }
    }

    void AdjustDimensions()
    {
		int _smallThreshold;
		int _mediumThreshold;
		
		Vector2 _smallDimensions; 
		Vector2 _mediumDimensions;
		Vector2 _largeDimensions;
		
		if (largeCharacters)
		{
			_smallThreshold = largeCharSmallThreshold;
			_mediumThreshold = largeCharMediumThreshold;
			
			_smallDimensions = largeCharSmallDimensions; 
			_mediumDimensions = largeCharMediumDimensions;
			_largeDimensions = largeCharLargeDimensions;
		}
		else
		{
			_smallThreshold = smallThreshold;
			_mediumThreshold = mediumThreshold;
			
			_smallDimensions = smallDimensions; 
			_mediumDimensions = mediumDimensions;
			_largeDimensions = largeDimensions;
		}
		
        if (tmpText == null || layoutElement == null) return;

        // Wrapping is switched on and overflow left visible, so long text wraps within the chosen
        // width instead of being cut off.
        tmpText.enableWordWrapping = true;
        tmpText.overflowMode = TextOverflowModes.Overflow;
        tmpText.ForceMeshUpdate();

        // Removes literal backslash-n sequences (two characters each) before counting; real
        // newline characters are still counted.
        int charCount = tmpText.text.Replace("\\n", "").Length;

        Vector2 targetSize;
        // Thresholds are inclusive: with the default set, 35 characters is small, 36 to 60 is
        // medium, and 61 or more is large.
        if (charCount <= _smallThreshold)
			targetSize = _smallDimensions;
        else if (charCount <= _mediumThreshold)
			targetSize = _mediumDimensions;
        else
			targetSize = _largeDimensions;

        // Only width is controlled here
        layoutElement.minWidth = targetSize.x;
        layoutElement.preferredWidth = targetSize.x;

        // Force Unity to update layout size
        LayoutRebuilder.MarkLayoutForRebuild((RectTransform)transform);
    }
}
