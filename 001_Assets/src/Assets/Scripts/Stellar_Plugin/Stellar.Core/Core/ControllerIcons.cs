using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The button sprites of one kind of controller.</summary>
public class ControllerIcons : ScriptableObject
{
	[Serializable]
	public class ControllerKeyIcon
	{
		public ControllerKey Key;
		public Sprite Icon;
	}

	public InputDeviceType Type;
	public List<ControllerKeyIcon> Icons = new List<ControllerKeyIcon>();

	public Sprite GetIcon(ControllerKey key)
	{
		foreach (ControllerKeyIcon icon in Icons)
		{
			if (icon.Key == key)
				return icon.Icon;
		}

		return null;
	}
}
