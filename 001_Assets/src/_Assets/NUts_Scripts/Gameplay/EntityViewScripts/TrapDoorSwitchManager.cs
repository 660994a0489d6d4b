/*
 * Animates a trap door switch lever. OnUpdate copies the switch's IsOn state from the simulation
 * frame, and LateUpdate turns SwitchPivot's z angle toward OnRotation or OffRotation at
 * RotationSpeed degrees per second.
 */
using Photon.Realtime;
using UnityEngine;
using Quantum;

public class TrapDoorSwitchManager : GameEntityPollUpdater
{
    public Transform SwitchPivot;

    public float OffRotation;
    public float OnRotation;

    public float RotationSpeed;

    private bool isOn;

    private void LateUpdate()
    {
        if (isOn)
        {
            if (SwitchPivot.eulerAngles.z != OnRotation)
            {
                // MoveTowardsAngle takes the shorter way around 360 degrees and stops at the
                // target without overshooting.
                float zRotation = Mathf.MoveTowardsAngle(SwitchPivot.eulerAngles.z, OnRotation, RotationSpeed * Time.deltaTime);

                SwitchPivot.eulerAngles = new Vector3(SwitchPivot.eulerAngles.x, SwitchPivot.eulerAngles.y, zRotation);
            }
        }
        else
        {
            if (SwitchPivot.eulerAngles.z != OffRotation)
            {
                float zRotation = Mathf.MoveTowardsAngle(SwitchPivot.eulerAngles.z, OffRotation, RotationSpeed * Time.deltaTime);

                SwitchPivot.eulerAngles = new Vector3(SwitchPivot.eulerAngles.x, SwitchPivot.eulerAngles.y, zRotation);
            }
        }
    }

    public override unsafe void OnUpdate(Frame frame, GameEntity* gameEntity)
    {
        base.OnUpdate(frame, gameEntity);

        // If the entity has no switch component, isOn keeps its last value.
        if (EntityUtils.TryGetTrapDoorSwitch(frame, gameEntity->Entity, out var trapDoorSwitch))
        {
            isOn = trapDoorSwitch->IsOn;
        }
    }
}
