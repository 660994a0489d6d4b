/*
 * Debug readout that works each frame while the simulation runs. It takes the first entity in the
 * predicted frame with both a SpeedRunnersCharacter and a PhysicsBody. It writes that entity's
 * grounded state, total velocity and global velocity, with magnitudes, into labels. A toggle
 * switches the shown values to a scaled, y-flipped unit system.
 */
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDebugStats : SRMonoBehaviour
{
    private bool displayAsSpeedRunnersUnits;

    public Toggle EnableSpeedRunnersUnitsToggle;
    public TextMeshProUGUI groundedLabel;

    public TextMeshProUGUI localVelocityLabel;
    public TextMeshProUGUI localVelocityMagnitudeLabel;

    public TextMeshProUGUI globalVelocityLabel;
    public TextMeshProUGUI globalVelocityMagnitudeLabel;

    unsafe void Update()
    {
        if(!stellarSimulationSystem.SimulationActive)
        {
            return;
        }

        Frame frame = stellarSimulationSystem.PredictedFrame;
        var filter = frame.Filter<SpeedRunnersCharacter, PhysicsBody>();
        // Only the first match is shown; with no such entity the labels keep their previous text.
        if (filter.NextUnsafe(out EntityRef entity, out SpeedRunnersCharacter* character, out PhysicsBody* body))
        {
            Vector2 velocity = body->GetTotalVelocity(frame).ToUnityVector2();
            Vector2 globalVelocity = body->GlobalVelocity.ToUnityVector2();

            if (displayAsSpeedRunnersUnits)
            {
                // Both vectors are scaled by 32 and have y negated, so (1, 2) is shown as (32,
                // -64); magnitudes scale by 32.
                velocity *= 32f;
                velocity.y *= -1;

                globalVelocity *= 32f;
                globalVelocity.y *= -1;
            }

            groundedLabel.text = "grounded: " + body->Grounded;

            localVelocityLabel.text = "vx: " + velocity.x.ToString("F2") + ", vy: " + velocity.y.ToString("F2");
            localVelocityMagnitudeLabel.text = "v magnitude: " + velocity.magnitude.ToString("F2");

            globalVelocityLabel.text = "gvx: " + globalVelocity.x.ToString("F2") + ", gvy: " + globalVelocity.y.ToString("F2");
            globalVelocityMagnitudeLabel.text = "gv magnitude: " + globalVelocity.magnitude.ToString("F2");
        }
    }

    /// <summary>
    /// Copies the toggle's state instead of flipping the field, so repeated calls stay in step with
    /// the toggle.
    /// </summary>
    public void OnEnableSpeedRunnersUnitsChanged()
    {
        displayAsSpeedRunnersUnits = EnableSpeedRunnersUnitsToggle.isOn;
    }
}
