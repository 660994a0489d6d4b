using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// One text shown by several TMP texts (a text and its shadow or outline copies).
/// </summary>
public class TextProxy : MonoBehaviour
{
	public List<TMP_Text> Texts = new List<TMP_Text>();

	public void SetText(string text)
	{
		foreach (TMP_Text tmpText in Texts)
		{
			tmpText.text = text;
		}
	}
}
