/*
 * Hides the mouse cursor after four seconds without mouse movement and shows it again on the next
 * movement, keeping the UI system's CursorEnabled flag in step.
 */
using System.Collections.Generic;
using UnityEngine;


public class StellarCursorManager : StellarMonoBehaviour
{
	Coroutine hideCursorRoutine;
	

	void Update()
	{
		if (Input.GetAxis("Mouse X") == 0.0f && Input.GetAxis("Mouse Y") == 0.0f)
		{	
			if(hideCursorRoutine == null)
				hideCursorRoutine = StartCoroutine(HideCursor());
		}
		else
		{
			if (hideCursorRoutine != null)
			{
				StopCoroutine(hideCursorRoutine);
				// The handle stays set after the coroutine finishes, which is what lets later
				// movement restore the cursor.
				hideCursorRoutine = null;
				
				Cursor.visible = true;
				StellarManager.Instance.UISystem.CursorEnabled = true;
			}
		}
	}


	System.Collections.IEnumerator HideCursor()
	{
		yield return new WaitForSeconds(4.0f);
		
		Cursor.visible = false;
		uiSystem.CursorEnabled = false;
	}
}
