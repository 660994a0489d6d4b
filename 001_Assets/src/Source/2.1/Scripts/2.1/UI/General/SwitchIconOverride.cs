/*
 * On Start, replaces the target image's sprite with a Switch-specific sprite when the platform is
 * Switch or Switch2. If either reference is unassigned, it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Execution order 100 makes this Start run after default-order scripts.
/// </summary>
[DefaultExecutionOrder(100)]
public class SwitchIconOverride : SRMonoBehaviour
{
    [SerializeField]
    private Image targetImage;
    [SerializeField]
    private Sprite switchSprite;

    private void Start()
    {
        if (switchSprite == null || targetImage == null)
            return;

        if (stellarPlatformSystem.Platform == GamePlatform.Switch || stellarPlatformSystem.Platform == GamePlatform.Switch2)
            targetImage.sprite = switchSprite;
    }
}
