/*
 * Leaves the prompt visuals as they are until the simulation raises the show-tutorial-prompts
 * event, then activates them; this class never hides them again.
 */
using UnityEngine;
using Quantum;

public class TutorialPromptsManager : MonoBehaviour
{
    public GameObject PromptsVisuals;

    private void Awake()
    {
        QuantumEvent.Subscribe<EventShowTutorialStagePrompts>(listener: this, handler: ShowTutorialStagePrompts);
    }


    private void ShowTutorialStagePrompts(EventShowTutorialStagePrompts callback)
    {
        PromptsVisuals.SetActive(true);
    }
}
