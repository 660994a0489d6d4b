/*
 * Keeps a previewed game entity and its collision debug shapes together in a scene while editing.
 * It runs in edit mode because of ExecuteAlways, and it switches itself off as soon as play mode
 * starts. The TargetEntity getter puts the entity back under this object if it has no parent. The
 * ECB, hurt-box and hit-box visibility flags all forward to one collision visualizer, which is
 * found or created the first time it is needed.
 */
using UnityEngine;
using System;
using Quantum;

[ExecuteAlways]
public class GameEntityStatePreviewManager : MonoBehaviour
{
    [NonSerialized]
    public GameEntityDataAsset TargetEntityData;
    [NonSerialized]
    public int CostumeIndex = -1;

    public UnityEngine.GameObject SimulationVisualizerObject;
    public UnityEngine.GameObject GeneralVFXManager;
    public Transform EntityContainer;
    public Transform VFXContainer;
    /// <summary>
    /// Reading this property attaches an entity that has no parent under this object; an entity
    /// already parented somewhere else is left where it is.
    /// </summary>
    public GameEntityManager TargetEntity { 
        get { 
			if (this.targetEntity != null && this.targetEntity.transform.parent == null)
			{
                this.targetEntity.transform.SetParent(this.transform);
			}
            return this.targetEntity; 
        } 
    }

    private SimpleCustomAnimator mainCustomAnimator;
    private AnimationClipDataAsset currentClipData;

    [HideInInspector]
    public GameEntityManager targetEntity;

    public StellarCollisionsVisualizerData VisualizerData;
    private IStellarCollisionsVisualizer simulationVisualizer;
    /// <summary>
    /// Resolved once: an existing ShapesCollisionVisualizer on SimulationVisualizerObject is
    /// reused, otherwise one is added. Initialize receives VisualizerData only on that first
    /// access, so later edits to VisualizerData are not passed on by this getter.
    /// </summary>
    public IStellarCollisionsVisualizer SimulationVisualizer {
        get {
            if (this.simulationVisualizer == null)
            {
                ShapesCollisionVisualizer visualizer = this.SimulationVisualizerObject.GetComponent<ShapesCollisionVisualizer>();
                if (visualizer != null)
                {
                    this.simulationVisualizer = visualizer;   
                }
                else
                {
                    this.simulationVisualizer = this.SimulationVisualizerObject.AddComponent<ShapesCollisionVisualizer>();
                }
                if(this.simulationVisualizer != null)
                {
                    this.simulationVisualizer.Initialize(this.VisualizerData);
                }
            }
            return this.simulationVisualizer;
        }
    }
    /// <summary>
    /// Reading or writing any of these three flags goes through SimulationVisualizer, so it also
    /// creates the visualizer if it does not exist yet.
    /// </summary>
    public bool ECBVisible { 
        get { 
            return this.SimulationVisualizer.GetECBsVisible(); 
        } 
        set { 
            this.SimulationVisualizer.SetECBsVisible(value); 
        } 
    }
    public bool HurtBoxesVisible { 
        get { 
            return this.SimulationVisualizer.GetHurtBoxesVisible(); 
        } 
        set { 
            this.SimulationVisualizer.SetHurtBoxesVisible(value); 
        } 
    }
    public bool HitBoxesVisible { 
        get { 
            return this.SimulationVisualizer.GetHitBoxesVisible(); 
        } 
        set { 
            this.SimulationVisualizer.SetHitBoxesVisible(value); 
        } 
    }

    public bool VFXVisible { get; set; }

    private void Start()
    {
        if (Application.isPlaying)
        {
            Debug.LogWarning("Warning, There is a State Preview Manager in the current scene, if not in use please delete it", this);
            this.gameObject.SetActive(false);
        }
    }
}
