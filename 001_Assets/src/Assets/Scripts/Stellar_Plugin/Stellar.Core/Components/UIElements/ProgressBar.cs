/*
 * Animates an Image fill toward a target value. SetValue stores the target, or snaps to it when
 * immediate is set, and Update eases the shown value toward it each frame, mapping the
 * MinValue..MaxValue range onto the 0..1 fill amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
	public Image FillBar;
	
	public float MinValue;
	public float MaxValue = 100;
	
	public float BarFillSpeed = 10.0f;

	float targetValue;
	float currentValue;


	public void SetRange(float minValue, float maxValue)
	{
		MinValue = minValue;
		MaxValue = maxValue;
	}


	public void SetValue(float value, bool immediate = false)
	{
		targetValue = value;
		
		if (immediate)
		{
			currentValue = value;
			
			float fillAmount = MathUtils.MapRange(currentValue, MinValue, MaxValue, 0, 1);
			FillBar.fillAmount = fillAmount;
		}
	}


	public float GetCurrentTargetValue()
	{
		return targetValue;
	}


	void Update()
	{
		if (currentValue == targetValue)
			return;
		
		// Each frame closes BarFillSpeed * deltaTime of the remaining gap, which is about 16% at
		// speed 10 and 60 fps. Lerp clamps that factor at 1, so a long enough frame snaps straight
		// to the target.
		currentValue = Mathf.Lerp(currentValue, targetValue, BarFillSpeed * Time.deltaTime);
		
		float fillAmount = MathUtils.MapRange(currentValue, MinValue, MaxValue, 0, 1);

		FillBar.fillAmount = fillAmount;
	}
}
