/*
 * Holds inspector settings for a breakable glass piece, such as size, rotation, the velocity that
 * breaks it, whether it restores and after how many frames, plus the glass object and Quantum
 * prototype component references.
 */
using UnityEngine;
using Quantum;

public class BreakableGlassManager : MonoBehaviour
{
    public float Size;
    public float Rotation;

    [Space(10)]
    public float VelocityToBreak;
    public bool IsRestorable;
    public int FramesToRestore;

    [Space(10)]
    public GameObject GlassObject;

    private EntityPrototype entityPrototype;
    private EntityComponentTriggerPolygonShape triggerPolygonShape;

    private EntityComponentBreakableGlass breakableGlass;
}
