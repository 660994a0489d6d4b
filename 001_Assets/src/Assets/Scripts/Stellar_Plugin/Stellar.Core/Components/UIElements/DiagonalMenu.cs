/*
 * Lays out menu entries along the x axis: Sort gives the first child of each active child of
 * ElementParent a local x that grows by SpaceBetweenOptions per entry, and ResetPositions sets
 * every such x back to 0.
 */
using NaughtyAttributes;
using UnityEngine;

public class DiagonalMenu : MonoBehaviour
{
	public Transform ElementParent;

	public float SpaceBetweenOptions;


	[Button]
	public void Sort()
	{
		float currentOffsetX = 0;
		
		for (int i = 0; i < ElementParent.childCount; i++)
		{
			Transform element = ElementParent.GetChild(i);

			// Hidden entries do not advance the offset, so spacing 50 with the second of three
			// entries hidden gives x values of 0 and 50.
			if (!element.gameObject.activeSelf)
				continue;
			
			RectTransform child = (RectTransform)element.GetChild(0).GetComponent<RectTransform>();

			Vector3 targetPosition = child.localPosition;
			targetPosition.x = currentOffsetX;
			child.localPosition = targetPosition;

			currentOffsetX += SpaceBetweenOptions;
		}
	}


	public void ResetPositions()
	{
		// Inactive entries are reset too, and y and z are kept as they are.
		for (int i = 0; i < ElementParent.childCount; i++)
		{
			RectTransform child = (RectTransform)ElementParent.GetChild(i).GetChild(0)
				.GetComponent<RectTransform>();
			Vector3 targetPosition = child.localPosition;
			targetPosition.x = 0;
			child.localPosition = targetPosition;
		}
	}
}
