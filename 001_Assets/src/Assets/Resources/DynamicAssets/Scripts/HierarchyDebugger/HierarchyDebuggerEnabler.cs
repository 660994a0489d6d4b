/*
 * Hides the debugger at start and then checks input each frame: the right bumper opens it when it
 * is inactive, and the left bumper closes it.
 */
using UnityEngine;

public class HierarchyDebuggerEnabler : StellarMonoBehaviour
{
    public HierarchyDebugger HierarchyDebugger;
    
    private void Start()
    {
        HierarchyDebugger.gameObject.SetActive(false);
    }

    private void Update()
    {
        // No input is read until StellarManager.Instance exists.
        if (StellarManager.Instance == null)
            return;

        if (inputSystem.GetUIInputDown(UIKey.BumperR, "", true) && !HierarchyDebugger.gameObject.activeSelf)
        {
            HierarchyDebugger.Show();
        }
       
        if (inputSystem.GetUIInputDown(UIKey.BumperL, "", true))
        {
            HierarchyDebugger.Hide();
        }
    }
}
