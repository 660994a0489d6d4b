/*
 * Cycles the dot text through the Dots strings, moving to the next one every DotActivationInterval
 * seconds of unscaled time.
 */
using TMPro;
using UnityEngine;

public class LoadingTextAnimation : MonoBehaviour
{
	public float DotActivationInterval = 1f;
	public string[] Dots = new string[0];
	public TextMeshProUGUI DotsText;

	private float dotActivationTimer;
	private int lastDotIndex = -1;

	private void Awake()
	{
		dotActivationTimer = 0f;
		lastDotIndex = 0;
	}

	private void Update()
	{
		// The timer starts at zero, so the first string appears on the first update. With three
		// strings and a 1 s interval, the text shows 0, 1, 2, 0 and so on, one per second.
		dotActivationTimer -= Time.unscaledDeltaTime;
		if (dotActivationTimer <= 0f)
		{
			dotActivationTimer = DotActivationInterval;

			DotsText.text = Dots[lastDotIndex];
			lastDotIndex++;
			if (lastDotIndex >= Dots.Length)
			{
				lastDotIndex = 0;
			}
		}
	}
}
