/*
 * Holds the icons manager and the CursorEnabled flag, and enables the EventSystem on its own
 * GameObject on Awake. ButtonIconRef is the per-image record that the icons manager refreshes.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using PlayerInput = UnityEngine.InputSystem.PlayerInput;

public class StellarUISystem : MonoBehaviour
{
	public StellarIconsManager IconsManager;
	public bool CursorEnabled { get; set; }

	void Awake()
	{
		GetComponent<EventSystem>().enabled = true;
	}
}


[Serializable]
public class ButtonIconRef
{
	public Image ImageReference;
	/// <summary>
	/// Decides whether UIKey or InputFlag is used when the icon is refreshed.
	/// </summary>
	public bool IsUIKey;
	public UIKey UIKey;
	public Quantum.InputFlag InputFlag;
	public int PlayerIndex;
}
