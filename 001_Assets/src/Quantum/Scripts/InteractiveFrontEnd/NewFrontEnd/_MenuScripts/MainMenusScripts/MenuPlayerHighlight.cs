/*
 * Menu highlight that slides and resizes toward a target RectTransform every frame, places a
 * marker at one of several preset spots, and shows or hides itself by animator triggers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuPlayerHighlight : MonoBehaviour
{
	public float MoveSpeed;
	public RectTransform RectTransform;
	public Animator Animator;


	public GameObject Marker;
	public List<Transform> MarkerPlaces;
	
	public Color Color;
	public List<Image> ColoredHighlightElements;

	/// <summary>
	/// Only Clean writes this flag inside this class; other code sets and reads it to track whether
	/// the highlight is in use.
	/// </summary>
	public bool Used { get; set; }
	
	private RectTransform currentTarget;


	/// <summary>
	/// Only stores the target; Update does the movement gradually.
	/// </summary>
	public void MoveToTarget(RectTransform target)
	{
		currentTarget = target;
	}

	public void MoveMarkerPostion(int markerPosition)
	{
		// The index must be valid for MarkerPlaces.
		Marker.transform.position = MarkerPlaces[markerPosition].transform.position;
	}
	private void Update()
	{
		if (currentTarget != null)
		{
			// The target's world position is converted into the parent's local space, so the
			// highlight can follow targets under other parents.
			var newPosition = currentTarget.position;
			var newSize = (Vector3) currentTarget.sizeDelta;
			
			var pos = RectTransform.parent.InverseTransformPoint(newPosition);
			// Each frame covers a fixed share of the remaining gap: with MoveSpeed 10 and a 0.016
			// s frame, t is 0.16, so 16% of the distance is covered. A t above 1 is clamped by
			// Lerp, which snaps to the target.
			RectTransform.localPosition = Vector3.Lerp(RectTransform.localPosition, pos, MoveSpeed * Time.deltaTime);
			RectTransform.sizeDelta = Vector2.Lerp(RectTransform.sizeDelta, newSize, MoveSpeed * Time.deltaTime);
		}
	}
	
	public void Toggle(bool show, bool inmmediate = false)
	{
		if (show)
		{
			gameObject.SetActive(true);
			
			Animator.SetTrigger("Show");
			
			foreach (Image coloredHighlightElement in ColoredHighlightElements)
			{
				coloredHighlightElement.color = Color;
			}
		}
		else
		{
			// An immediate hide deactivates the object first, so the following check fails and the
			// Hide trigger is skipped.
			if (inmmediate)
			{
				gameObject.SetActive(false);
			}
			
			if (gameObject.activeSelf)
			{
				Animator.SetTrigger("Hide");
			}
		}
	}

	/// <summary>
	/// Only resets the Used flag; the target and visibility stay as they are.
	/// </summary>
	public void Clean()
	{
		Used = false;
	}
}
