using UnityEngine;

/// <summary>
/// A damped spring pulling a value back to rest (0); drives the wave of the rope
/// </summary>
public class Spring
{
    private float strength;
    private float damper;
    private float velocity;
    private float value;

    public float Value => value;

    public void Update(float deltaTime)
    {
        float direction = -value >= 0 ? 1f : -1f;
        float force = Mathf.Abs(value) * strength;
        velocity += (force * direction - velocity * damper) * deltaTime;
        value += velocity * deltaTime;
    }

    public void Reset()
    {
        velocity = 0f;
        value = 0f;
    }

    public void SetVelocity(float velocity)
    {
        this.velocity = velocity;
    }

    public void SetDamper(float damper)
    {
        this.damper = damper;
    }

    public void SetStrength(float strength)
    {
        this.strength = strength;
    }
}
