using System;
using Cinemachine;
using Quantum;
using UnityEngine;

[Serializable]
public struct CameraShakePreset
{
    public HashString ID;
    public float Force;
    public Vector3 Velocity;
    public CinemachineImpulseDefinition ShakeProfile;
}
