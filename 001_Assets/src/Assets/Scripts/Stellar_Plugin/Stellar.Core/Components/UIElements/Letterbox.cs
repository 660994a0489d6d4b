/*
 * Tracks the letterbox bar children and reports whether a screen point lands on one of them,
 * exposing that bar's inner edge as BorderOffset. Bar edges are cached by CalculateCorners at
 * Start. They are cached again lazily when a hit happens after the screen size has changed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Letterbox : MonoBehaviour
{
	public bool ShowBars = false;
	public RectTransform VisibleArea;

	[HideInInspector]
	public Vector2 BorderOffset;

	/// <summary>
	/// Keyed by bar name; "Top" holds the same value as "Bottom" and "Right" the same as "Left", so
	/// only Bottom and Left bars are measured.
	/// </summary>
	Dictionary<string, float> corners = new Dictionary<string, float>();
	
	/// <summary>
	/// Screen size snapshot taken in Awake; PositionBehindBars compares it with the current size to
	/// decide whether the cached edges are stale.
	/// </summary>
	int lastScreenWidth;
	int lastScreenHeight;
	
	
	private void OnValidate()
	{
		ToggleImages(ShowBars);
	}
	

	void Awake()
	{
		lastScreenWidth = Screen.width;
		lastScreenHeight = Screen.height;
		
		ToggleImages(true);
	}

	void Start()
	{
		CalculateCorners();
	}

	void ToggleImages(bool enable)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(enable);
		}
	}

	void CalculateCorners()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			RectTransform rectTransform = (RectTransform)transform.GetChild(i);
			
			string name = rectTransform.gameObject.name;
			Vector3[] screenSpaceCorners = new Vector3[4];

			// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so index 2 is
			// the top-right corner; for the Bottom bar its y is the bar's upper edge, and for the
			// Left bar its x is the right edge.
			rectTransform.GetWorldCorners(screenSpaceCorners);

			switch (name)
			{
				case "Bottom":
					corners[name] = screenSpaceCorners[2].y;
					corners["Top"] = screenSpaceCorners[2].y;
					break;
				case "Left":
					corners[name] = screenSpaceCorners[2].x;
					corners["Right"] = screenSpaceCorners[2].x;
					break;
			}
		}
	}


	public bool PositionBehindBars(Vector2 position)
	{
		bool behindBars = false;

		for (int i = 0; i < transform.childCount; i++)
		{
			RectTransform rectTransform = (RectTransform)transform.GetChild(i);
			string name = rectTransform.gameObject.name;
			
			if (RectTransformUtility.RectangleContainsScreenPoint(rectTransform, position))
			{
				//Recalibrate corners on these cases
				if (lastScreenWidth != Screen.width || lastScreenHeight != Screen.height)
				{
					lastScreenWidth = Screen.width;
					lastScreenHeight = Screen.height;

					CalculateCorners();
				}
				
				// Bottom or Top gives (0, edge); any other name gives (edge, 0), for example a hit
				// on "Left" yields (corners["Left"], 0).
				BorderOffset = name == "Bottom" || name == "Top" ? new Vector2(0, corners[name]) : new Vector2(corners[name], 0);

				behindBars = true;

				break;
			}
		}

		return behindBars;
	}
}
