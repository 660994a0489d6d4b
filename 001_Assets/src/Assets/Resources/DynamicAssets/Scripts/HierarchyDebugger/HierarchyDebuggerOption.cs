/*
 * Binds one navigator row to a GameObject, showing its name and whether it is active. While the
 * row is highlighted, Option1 flips the object's active flag and refreshes the label, and Option2
 * puts the debugger's SimpleMaterial into every material slot of the object's MeshRenderer.
 * SelectElement asks the debugger to list the object's children.
 */
using TMPro;
using UnityEngine;

public class HierarchyDebuggerOption : UINavigationElement
{
   public TMP_Text ElementNameText;
   public TMP_Text StateText;
   
   private HierarchyDebugger hierarchyDebugger;
   private GameObject linkedObject;
   
   public void SetData(HierarchyDebugger hierarchyDebugger , GameObject linkedObject)
   {
      this.hierarchyDebugger = hierarchyDebugger;
      this.linkedObject = linkedObject;
      ElementNameText.text = linkedObject.name;
      SetState();
   }

   public void SelectElement()
   {
      hierarchyDebugger.SelectElement(linkedObject);
   }
   
   private void Update()
   {
      if (!highlighted)
         return;

      if (inputSystem.GetUIInputDown(UIKey.Option1, "", false))
      {
         linkedObject.SetActive(!linkedObject.activeSelf);
         SetState();
      }
      
      
      if (inputSystem.GetUIInputDown(UIKey.Option2, "", false))
      {
         MeshRenderer mRenderer = linkedObject.GetComponent<MeshRenderer>();
         if (mRenderer != null)
         {
            // The new array matches the old length, so a renderer with three slots gets
            // SimpleMaterial three times.
            Material[] materials = new Material[mRenderer.sharedMaterials.Length];
            for (int i = 0; i < materials.Length; i++)
            {
               materials[i] = hierarchyDebugger.SimpleMaterial;
            }
            mRenderer.sharedMaterials = materials; 
            Debug.LogError("Cleaned materials");
         }
      }
   }
   
   private void SetState()
   {
      // activeSelf is the object's own flag, so an object under an inactive parent still reads
      // Enabled.
      if(linkedObject.activeSelf)
         StateText.text = "Enabled";
      else
         StateText.text = "Disabled";
   }
}
