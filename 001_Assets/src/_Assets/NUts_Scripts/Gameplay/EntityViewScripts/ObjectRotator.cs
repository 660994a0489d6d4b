/*
 * Spins its transform about local Z at RotationSpeed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour
{
    public float RotationSpeed;

    private void Update()
    {
        transform.Rotate(new Vector3(0f, 0f, 1), RotationSpeed * Time.deltaTime);
    }
}
