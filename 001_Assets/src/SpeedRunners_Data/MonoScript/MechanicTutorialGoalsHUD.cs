using Quantum;
using Quantum.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;

/// <summary>
/// class for the mechanic tutorial goals HUD
/// </summary>
public class MechanicTutorialGoalsHUD : MonoBehaviour
{
    /// <summary>
    /// game object template for the goal label
    /// </summary>
    public GameObject GoalLabelTemplate;


    /// <summary>
    /// transform component of the goals container
    /// </summary>
    public Transform GoalsContainer;


    /// <summary>
    /// the diagonal menu class associated with this module
    /// </summary>
    public DiagonalMenu DiagonalMenu;


    /// <summary>
    /// game object component for the the goals background small game object 
    /// </summary>
    public GameObject GoalsBackgroundSmall;


    /// <summary>
    /// game object component for the the goals background medium game object 
    /// </summary>
    public GameObject GoalsBackgroundMid;


    /// <summary>
    /// game object component for the the goals background full game object 
    /// </summary>
    public GameObject GoalsBackgroundFull;


    /// <summary>
    /// function to update the goals shown on the mechanics tutorial match hud
    /// </summary>
    public unsafe void UpdateGoals()
    {
        Frame frame = QuantumRunner.Default.Game.Frames.Predicted;
        if (frame.SimulationConfig.TryGetGameMode(frame, out var gameMode) && gameMode is MechanicTutorialGameMode mechanicTutorialGameMode)
        {
            if (MechanicTutorialGameMode.TryFindManager(frame, out MechanicTutorialGameModeManager* manager))
            {
                MechanicTutorialSection currentSection = mechanicTutorialGameMode.Sections[manager->SectionIndex];
                int goalsShown = 0;
                if (frame.TryResolveList(manager->Goals, out QList<RuntimeMechanicTutorialGoal> runtimeGoals))
                {
                    for (int i = 0; i < GoalsContainer.childCount; i++)
                    {
                        if (i >= currentSection.GoalIDs.Length)
                        {
                            GoalsContainer.GetChild(i).gameObject.SetActive(false);
                        }
                        else
                        {
                            MechanicTutorialGoal goal = currentSection.GoalIDs[i];
                            if (!string.IsNullOrEmpty(goal.LocalizationID))
                            {
                                goalsShown++;
                                string goalText = LocalizationSettings.StringDatabase.GetLocalizedString("TutorialStrings",
                                    goal.LocalizationID);
                                int requiredNotificationsToComplete = goal.RequiredNotificationsToComplete;
                                int currentNotifications = 0;
                                for (int j = 0; j < runtimeGoals.Count; j++)
                                {
                                    RuntimeMechanicTutorialGoal runtimeGoal = runtimeGoals[j];
                                    if (goal.ID == runtimeGoal.ID)
                                    {
                                        currentNotifications = runtimeGoal.RequiredNotificationsToComplete;
                                        break;
                                    }
                                }
                                GameObject goalDisplayElement = GoalsContainer.GetChild(i).gameObject;
                                goalDisplayElement.SetActive(true);
                                goalDisplayElement.transform.SetParent(GoalsContainer);
                                goalDisplayElement.transform.localScale = Vector3.one;
                                goalDisplayElement.GetComponentInChildren<TextMeshProUGUI>().text = "• "
                                    + goalText
                                    + " ("
                                    + (requiredNotificationsToComplete - currentNotifications)
                                    + "/" + requiredNotificationsToComplete + ")";
                            }
                        }
                    }
                }
                if (goalsShown > 0)
                {
                    gameObject.SetActive(true);
                    UpdateGoalsBackground(goalsShown);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }
        DiagonalMenu.Sort();
    }


    /// <summary>
    /// function that changes the goals background depending on how many goals have been displayed
    /// </summary>
    /// <param name="goalsAmount">integer value of how many goals have been displayed</param>
    private void UpdateGoalsBackground(int goalsAmount)
    {
        GoalsBackgroundSmall.SetActive(goalsAmount < 2);
        GoalsBackgroundMid.SetActive(goalsAmount == 2);
        GoalsBackgroundFull.SetActive(goalsAmount > 2);
    }
}
