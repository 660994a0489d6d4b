/*
 * Tool for a stage element that follows a SplineContainer path, used both in the editor and at run
 * time. ExtractTrayectory rebuilds SequenceTrajectory from the spline's knots, one world-offset
 * segment per curve. It keeps stored entries whose endpoints have not moved and carries over frame
 * counts and names by index. EvaluateTransformKeyFrames poses the first child from baked keyframes
 * in TransformKeyFramesData, and Start calls it with frame 0 in play mode.
 */
using System.Collections.Generic;
using UnityEngine;
using Quantum;
using System;
using UnityEngine.Splines;

[Serializable]
[RequireComponent(typeof(SplineContainer))]
[ExecuteInEditMode]
public class DynamicStageElementVisualizer : MonoBehaviour
{

    [HideInInspector]
    public bool PreviewMovement = false;
    [HideInInspector]
    public float SliderPreviousValue = 0.0f;

    public SplineContainer SplineCurve;
    public List<TrajectorySegments> SequenceTrajectory = new List<TrajectorySegments>();
    public bool ClosedLoop;
    public bool UseTangentRotation;
    [Header("Data")]
    public string AnimationName = "test";

    public List<Vector3> TagPositionList = new List<Vector3>();

    public TransformKeyFramesDataAsset TransformKeyFramesData;



    /// <summary>
    /// In the editor the pose is left as is; only play mode snaps to keyframe 0.
    /// </summary>
    private void Start()
    {
        PreviewMovement = false;
        if (Application.isPlaying)
        {
            EvaluateTransformKeyFrames(0);
        }
    }

    /// <summary>
    /// Refreshes SplineCurve from the required SplineContainer on each enable, replacing any
    /// Inspector assignment. ExtractTrayectory reads it.
    /// </summary>
    private void OnEnable()
    {
        SplineCurve = GetComponent<SplineContainer>();
    }

    private void OnDestroy()
    {

    }

    private void OnDisable()
    {

    }

    /// <summary>
    /// An open spline with N knots yields N - 1 segments, and a closed one yields N, the last
    /// running from the final knot back to knot 0. For example, 4 knots give 3 segments open and 4
    /// closed.
    /// </summary>
    public void ExtractTrayectory()
    {
        int endOfList = 0;
        List<TrajectorySegments> newList = new List<TrajectorySegments>();

        if (SplineCurve.Spline.Closed)
        {
            endOfList = SplineCurve.Spline.Count;
        }
        else
        {
            endOfList = SplineCurve.Spline.Count - 1;
        }


        for (int i = 0; i < endOfList; i++)
        {
            // CheckIfTrajectoryChanged returns true when the stored segment already has these
            // endpoints. In that case the old entry is kept whole, and only new or moved segments
            // are rebuilt.
            if (!CheckIfTrajectoryChanged(SplineCurve.Spline, i))
            {
                // A rebuilt segment starts from Default and takes only frames and SegmentName from
                // the old entry at the same index, if there is one. Its curve and rotation
                // settings are reset.
                TrajectorySegments temp = TrajectorySegments.Default();
                temp.Position1 = SplineCurve.Spline[i].Position;
                // Knot positions are local to the spline. Adding transform.position shifts them
                // but applies no rotation or scale.
                temp.Position1 += transform.position;
                if (i == SplineCurve.Spline.Count - 1 && SplineCurve.Spline.Closed)
                {
                    temp.Position2 = SplineCurve.Spline[0].Position;

                }
                else
                {
                    temp.Position2 = SplineCurve.Spline[i + 1].Position;
                }
                temp.Position2 += transform.position;

                if (i < SequenceTrajectory.Count)
                {
                    temp.frames = SequenceTrajectory[i].frames;
                    temp.SegmentName = SequenceTrajectory[i].SegmentName;
                }


                newList.Add(temp);
            }
            else
            {
                newList.Add(SequenceTrajectory[i]);
            }
        }
        // The whole list is replaced, so old entries past the new segment count are dropped.
        SequenceTrajectory = newList;


    }

    /// <summary>
    /// Returns true only when index i already holds a segment whose endpoints equal the knot pair,
    /// computed as in ExtractTrayectory. Indexes past the list return false. Unity's Vector3 ==
    /// treats points that are extremely close as equal.
    /// </summary>
    public bool CheckIfTrajectoryChanged(Spline spline, int i)
    {
        if (i >= SequenceTrajectory.Count)
        {
            return false;
        }
        Vector3 a, b;



        a = spline[i].Position;
        a += transform.position;
        if (i == spline.Count - 1 && spline.Closed)
        {
            b = spline[0].Position;
            b += transform.position;

        }
        else
        {
            b = spline[i + 1].Position;
            b += transform.position;
        }


        if (SequenceTrajectory[i].Position1 == a && SequenceTrajectory[i].Position2 == b)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Finds a frame's segment by accumulating frame counts. After segment i, count is where
    /// segment i + 1 begins, and that segment is chosen when the frame lies in [count, count + its
    /// frames). For example, with frames 60 and 30, frame 60 gives count 60, and 61 &gt; 60 with 60
    /// &lt; 90, so segment 1 is returned. Frame 0 returns segment 0. A frame matching no range
    /// returns a default-constructed struct.
    /// </summary>
    TrajectorySegments GetSegment(int currentframe)
    {
        int count = 0;

        TrajectorySegments frameSegment = new TrajectorySegments();
        for (int i = 0; i < SequenceTrajectory.Count - 1; i++)
        {
            count += SequenceTrajectory[i].frames;
            if (currentframe + 1 > count && currentframe < count + SequenceTrajectory[i + 1].frames)
            {
                frameSegment = SequenceTrajectory[i + 1];
                break;
            }
        }
        if (currentframe == 0)
        {
            frameSegment = SequenceTrajectory[0];
        }
        return frameSegment;
    }


    /// <summary>
    /// Divides one curve's length by the container's total length. For example, a 2 m curve on an 8
    /// m spline gives 0.25.
    /// </summary>
    float GetCurvePercentage(int curveIndex)
    {
        float curveLength = (float)SplineCurve.Spline.GetCurveLength(curveIndex);
        float sum = (float)SplineCurve.CalculateLength();

        return curveLength / sum;

    }

    /// <summary>
    /// Keyframe is a struct, so the new array holds independent copies, and edits to the copy leave
    /// the original unchanged. A null input returns null.
    /// </summary>
    public AnimationCurve DuplicateAnimationCurve(AnimationCurve original)
    {
        if (original == null)
        {
            return null;
        }

        // Create a new AnimationCurve
        Keyframe[] originalKeys = new Keyframe[original.length];
        for (int i = 0; i < original.length; i++)
        {
            originalKeys[i] = original.keys[i]; // Copy each keyframe
        }

        AnimationCurve copy = new AnimationCurve(originalKeys);

        // Copy pre and post wrap modes
        copy.preWrapMode = original.preWrapMode;
        copy.postWrapMode = original.postWrapMode;

        return copy;
    }

    /// <summary>
    /// Sets the first child's position and a Z-only rotation, in degrees, from the keyframe at
    /// index frame. Quantum fixed-point values are converted through FPMathUtils and AsFloat. frame
    /// must be a valid index into TransformKeyFrames.
    /// </summary>
    public void EvaluateTransformKeyFrames(int frame)
    {
        GameObject usedObject = transform.GetChild(0).gameObject;

        // Nothing moves when no keyframe data asset is assigned.
        if (usedObject == null || TransformKeyFramesData == null)
        {
            return;
        }


        usedObject.transform.position = FPMathUtils.ToUnityVector3(TransformKeyFramesData.Settings.TransformKeyFrames[frame].Position);

        usedObject.transform.rotation = Quaternion.Euler(0, 0, TransformKeyFramesData.Settings.TransformKeyFrames[frame].Rotation.AsFloat);


        // Records the last evaluated frame in the hidden slider field.
        SliderPreviousValue = frame;



    }
}



/// <summary>
/// One path segment between two world-offset points. It holds a duration in frames, an easing
/// curve, rotation options and a name.
/// </summary>
[System.Serializable]
public struct TrajectorySegments
{
    public Vector3 Position1;
    public Vector3 Position2;
    public int frames;
    public AnimationCurve SegmentCurve;
    public bool UseSegmentTangentRotation;
    public bool ResetPreviousSegmentRotation;
    public float Rotation;
    public bool UsingFold;
    public string SegmentName;

    /// <summary>
    /// Returns a linear 0-to-1 curve with 60 frames; every other field keeps its zero, false or
    /// null default.
    /// </summary>
    public static TrajectorySegments Default()
    {
        TrajectorySegments trajectory = new TrajectorySegments() { SegmentCurve = AnimationCurve.Linear(0, 0, 1, 1), frames = 60 };
        return trajectory;
    }
}
