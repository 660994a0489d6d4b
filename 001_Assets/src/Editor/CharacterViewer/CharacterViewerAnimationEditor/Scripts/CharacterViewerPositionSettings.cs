/*
 * Syncs the position tab between the current animation and the character and CPU map icons.
 * UpdatePositionTab, also run on every enable, pushes the stored positions and facings into the
 * icons, the spawn toggle and the CPU editor. UpdateCharacterPosition reads the icons back into
 * the animation and saves it. Facing is stored as 1 for right and -1 for left.
 */
using UnityEngine;

public class CharacterViewerPositionSettings : MonoBehaviour
{
    public CharacterViewerAnimationEditor AnimationEditor;
    public CharacterViewerPositionMap PositionMap;
    public CharacterViewerMapIcon CharacterIcon;
    public CharacterViewerMapIcon CPUIcon;

    public CustomToggleGroup SpawnCPUToggleGroup;

    private void OnEnable()
    {
        UpdatePositionTab();
    }

    public void UpdateCharacterPosition()
    {
        AnimationEditor.CurrentAnimation.CharacterPosition = CharacterIcon.WorldPosition;
        AnimationEditor.CurrentAnimation.FacingDirection = CharacterIcon.FacingRight ? 1 : -1;

        // CPU values are written back only while the animation spawns a CPU; otherwise the stored
        // CPU data is left as it was.
        if (AnimationEditor.CurrentAnimation.SpawnCPU)
        {
            AnimationEditor.CurrentAnimation.CPUPosition = CPUIcon.WorldPosition;
            AnimationEditor.CurrentAnimation.CPUFacingDirection = CPUIcon.FacingRight ? 1 : -1;
        }
        AnimationEditor.SaveChanges();
    }

    public void SetCharacterPosition(Vector2 position, int facingDirection)
    {
        CharacterIcon.SetIconPosition(position);
        // Only 1 counts as facing right; any other stored value shows the icon facing left.
        CharacterIcon.ToggleFacingDirection(facingDirection == 1);
    }
    public void SetCPUPosition(Vector2 position, int facingDirection)
    {
        CPUIcon.SetIconPosition(position);
        CPUIcon.ToggleFacingDirection(facingDirection == 1);
    }

    public void UpdatePositionTab()
    {
        int facingDirection = AnimationEditor.CurrentAnimation.FacingDirection;
        Vector2 position = AnimationEditor.CurrentAnimation.CharacterPosition;
        SetCharacterPosition(position, facingDirection);

        if (AnimationEditor.CurrentAnimation.SpawnCPU)
        {
            facingDirection = AnimationEditor.CurrentAnimation.CPUFacingDirection;
            position = AnimationEditor.CurrentAnimation.CPUPosition;
            SetCPUPosition(position, facingDirection);
        }

        // Toggle index 1 means CPU spawning is on and 0 means off; the CPU icon is shown or hidden
        // to match.
        SpawnCPUToggleGroup.SelectedIndex = AnimationEditor.CurrentAnimation.SpawnCPU ? 1 : 0;
        AnimationEditor.ToggleCPUEditor(AnimationEditor.CurrentAnimation.SpawnCPU);
        CPUIcon.gameObject.SetActive(AnimationEditor.CurrentAnimation.SpawnCPU);
    }
}
