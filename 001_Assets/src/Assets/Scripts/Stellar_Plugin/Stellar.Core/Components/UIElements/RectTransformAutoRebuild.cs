/*
 * Forces an immediate layout rebuild of each listed RectTransform, skipping null entries. This
 * runs on enable when RebuildOnEnable is set, or whenever Rebuild is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RectTransformAutoRebuild : MonoBehaviour
{
	public bool RebuildOnEnable = true;
	
	public List<RectTransform> RectTransformsToRebuild;
	
	
	void OnEnable()
	{
		if(RebuildOnEnable)
			Rebuild();
	}
    

	public void Rebuild()
	{
		foreach (RectTransform rectTransform in RectTransformsToRebuild)
		{
			if(rectTransform != null)
				LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
		}
	}
}
