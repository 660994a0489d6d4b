/*
 * Lists the root objects of the scene named SceneName in the navigator's fixed set of
 * HierarchyDebuggerOption slots. When an option is selected, the same slots are refilled with that
 * object's direct children. Objects beyond the slot count are not listed and unused slots are
 * hidden, while Show and Hide turn the same named UI input mode on and off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HierarchyDebugger : UIScreen
{
    public string SceneName;
    public Material SimpleMaterial;
    public UINavigator UINavigator;

    public override void Show()
    {
        base.Show();
        gameObject.SetActive(true);
        
        UINavigator.Initialize();

        inputSystem.SetInputMode("HierarchyDebugger", InputContext.UI, "", 0f);

        var scene = SceneManager.GetSceneByName(SceneName);
        var objects = scene.GetRootGameObjects();

        for (int i = 0; i < objects.Length; i++)
        {
            // Stops once every slot is filled; any extra root objects are left out.
            if(UINavigator.Elements.Count <= i)
                break;
            
            var element = (HierarchyDebuggerOption)UINavigator.Elements[i].Element;
            element.SetData(this, objects[i]);
            element.ToggleElement(true);
        }
        
        // Hides slots left over from a longer listing; the loop starts past the end and does
        // nothing when there are at least as many objects as slots.
        for (int i = objects.Length; i < UINavigator.Elements.Count; i++)
        {
            ((HierarchyDebuggerOption)UINavigator.Elements[i].Element).ToggleElement(false);
        }
        
    }

    public override void Hide()
    {
        base.Hide();
        gameObject.SetActive(false);
        inputSystem.DisableInputMode("HierarchyDebugger");
    }
    
    public void SelectElement(GameObject elementSelected)
    {
        var newElements = new System.Collections.Generic.List<GameObject>();
        
        // Enumerating a Transform yields only its direct children, so each selection goes one
        // level deeper.
        foreach (Transform trans in elementSelected.transform)
        {
            newElements.Add(trans.gameObject);
        }
        
        for (int i = 0; i < newElements.Count; i++)
        {
            if(UINavigator.Elements.Count <= i)
                break;
            
            var element = (HierarchyDebuggerOption)UINavigator.Elements[i].Element;
            element.SetData(this, newElements[i].gameObject);
            element.ToggleElement(true);
        }
        
        for (int i = newElements.Count; i < UINavigator.Elements.Count; i++)
        {
            ((HierarchyDebuggerOption)UINavigator.Elements[i].Element).ToggleElement(false);
        }
    }
}
