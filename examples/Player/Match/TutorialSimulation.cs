// The tutorials' part of the simulation, beside RaceSimulation (which spawns the runner, answers its loading and runs
// the race): once the loading is over it holds the race (RaceSimulation.Scripted off) and raises the tutorial's start
// (EventRaceTutorialLoadedAndReady in the basic tutorial, EventMechanicTutorialStarted in an advanced one). On the
// client's setup command (CommandSetupRaceTutorialInfo, CommandSetupMechanicTutorialSection) it shows the section's
// dialogue; when the client has read it (CommandDialogueFinished) the race starts, and in the basic tutorial's first
// section the stage's prompts show. In an advanced tutorial it keeps the MechanicTutorialGameModeManager: the section,
// its goals (each with the notifications still needed) and its timer (SectionSeconds); a goal trigger stands every
// TriggerSpacing units ahead of the runner for each notification, and each one that the runner reaches notifies the
// first goal not met. Once all are met the section is finished (after the last one, the tutorial is completed); when
// the timer runs out the section restarts. It prints "[Tutorial] …" for what it raises.
using System.Collections.Generic;
using Photon.Deterministic;
using Quantum;
using Quantum.Collections;
using UnityEngine;

namespace Player.Match
{
    public class TutorialSimulation : MonoBehaviour
    {
        public const string IntroDialogue = "BasicTutorialIntro";
        public const string RaceDialogue = "BasicTutorialRace";

        /// <summary>The time limit of an advanced tutorial's section.</summary>
        public static readonly FP SectionSeconds = 30;

        /// <summary>The distance between an advanced tutorial's goal triggers.</summary>
        public static readonly FP TriggerSpacing = 10;

        private readonly List<EntityRef> triggers = new List<EntityRef>();
        private QuantumGame game;
        private bool ready;
        private bool initialSection;
        private bool running;
        private EntityRef manager;

        private void Awake()
        {
            QuantumCallback.Subscribe<CallbackSimulateFinished>(this, OnSimulateFinished);
        }

        private void OnSimulateFinished(CallbackSimulateFinished callback)
        {
            Frame frame = callback.Frame;
            if (callback.Game.IsDestroyed || !frame.SimulationConfig.TryGetGameMode(frame, out BaseGameMode mode) || !(mode is RaceTutorialGameMode || mode is MechanicTutorialGameMode))
            {
                return;
            }
            RaceSimulation race = RaceSimulation.Current;
            if (game != callback.Game)
            {
                game = callback.Game;
                ready = false;
                running = false;
                manager = EntityRef.None;
                triggers.Clear();
            }
            if (!ready)
            {
                if (race.LoadingFinished)
                {
                    ready = true;
                    race.Scripted = false;
                    if (mode is RaceTutorialGameMode)
                    {
                        frame.Events.RaceTutorialLoadedAndReady();
                    }
                    else
                    {
                        frame.Events.MechanicTutorialStarted();
                    }
                    Debug.Log("[Tutorial] " + mode.ID.Value + " ready");
                }
                return;
            }
            for (int player = 0; player < frame.PlayerCount; player++)
            {
                switch (frame.GetPlayerCommand(player))
                {
                    case CommandSetupRaceTutorialInfo info:
                        initialSection = info.IsInitialSection;
                        ShowDialogue(frame, initialSection ? IntroDialogue : RaceDialogue);
                        break;
                    case CommandSetupMechanicTutorialSection section:
                        SetupSection(frame, (MechanicTutorialGameMode)mode, section.SectionIndex);
                        break;
                    case CommandDialogueFinished _ when !running:
                        running = true;
                        race.StartRace(frame);
                        race.Scripted = true;
                        if (mode is MechanicTutorialGameMode)
                        {
                            frame.Events.MechanicTutorialGoalsUpdated();
                        }
                        else if (initialSection)
                        {
                            frame.Events.ShowTutorialStagePrompts();
                            Debug.Log("[Tutorial] stage prompts");
                        }
                        break;
                }
            }
            if (running && mode is MechanicTutorialGameMode tutorial)
            {
                UpdateSection(frame, tutorial, race);
            }
        }

        private static void ShowDialogue(Frame frame, string dialogueID)
        {
            frame.Events.ShowDialogue(new QString64(dialogueID));
            Debug.Log("[Tutorial] dialogue " + dialogueID);
        }

        /// <summary>Sets up the section: the manager with its goals and timer, the goal triggers ahead of the runner,
        /// and the section's dialogue (named after the tutorial and the section's number).</summary>
        private void SetupSection(Frame frame, MechanicTutorialGameMode tutorial, int sectionIndex)
        {
            MechanicTutorialSection section = tutorial.Sections[sectionIndex];
            foreach (EntityRef old in triggers)
            {
                frame.Destroy(old);
            }
            triggers.Clear();
            if (frame.Exists(manager))
            {
                frame.Destroy(manager);
            }
            QList<RuntimeMechanicTutorialGoal> goals = frame.AllocateList<RuntimeMechanicTutorialGoal>();
            FP start = frame.Get<Transform2D>(RaceSimulation.Current.Runners[0]).Position.X;
            foreach (MechanicTutorialGoal goal in section.GoalIDs)
            {
                goals.Add(new RuntimeMechanicTutorialGoal { ID = goal.ID, RequiredNotificationsToComplete = goal.RequiredNotificationsToComplete });
                for (int i = 0; i < goal.RequiredNotificationsToComplete; i++)
                {
                    EntityRef trigger = frame.Create();
                    frame.Add(trigger, new MechanicTutorialGoalTrigger());
                    frame.Add(trigger, new Transform2D { Position = new FPVector2(start + TriggerSpacing * (triggers.Count + 1), 0) });
                    triggers.Add(trigger);
                }
            }
            FP frames = SectionSeconds * frame.SessionConfig.UpdateFPS;
            manager = frame.Create();
            frame.Add(manager, new MechanicTutorialGameModeManager { SectionIndex = sectionIndex, TotalTimerFrames = frames, RemainingTimerFrames = frames, Goals = goals });
            ShowDialogue(frame, tutorial.ID.Value + (sectionIndex + 1));
        }

        /// <summary>A tick of the section: the timer runs; each trigger that the runner reached notifies the first goal
        /// not met; once all are met the section (or, after the last one, the tutorial) is over; when the time is up
        /// the section restarts.</summary>
        private void UpdateSection(Frame frame, MechanicTutorialGameMode tutorial, RaceSimulation race)
        {
            MechanicTutorialGameModeManager state = frame.Get<MechanicTutorialGameModeManager>(manager);
            QList<RuntimeMechanicTutorialGoal> goals = frame.ResolveList(state.Goals);
            FP runnerX = frame.Get<Transform2D>(race.Runners[0]).Position.X;
            foreach (EntityRef trigger in triggers.FindAll(t => frame.Get<Transform2D>(t).Position.X <= runnerX))
            {
                triggers.Remove(trigger);
                frame.Destroy(trigger);
                for (int i = 0; i < goals.Count; i++)
                {
                    RuntimeMechanicTutorialGoal goal = goals[i];
                    if (goal.RequiredNotificationsToComplete > 0)
                    {
                        goal.RequiredNotificationsToComplete--;
                        goals[i] = goal;
                        break;
                    }
                }
                frame.Events.MechanicTutorialGoalsUpdated();
                Debug.Log("[Tutorial] goal trigger reached, " + triggers.Count + " left");
            }
            state.RemainingTimerFrames -= 1;
            frame.Set(manager, state);
            if (triggers.Count == 0 || state.RemainingTimerFrames <= 0)
            {
                running = false;
                race.Scripted = false;
                if (triggers.Count > 0)
                {
                    frame.Events.RestartTutorialSection();
                    Debug.Log("[Tutorial] time up, section " + (state.SectionIndex + 1) + " restarts");
                }
                else if (state.SectionIndex < tutorial.Sections.Length - 1)
                {
                    frame.Events.TutorialSectionFinished();
                    Debug.Log("[Tutorial] section " + (state.SectionIndex + 1) + " finished");
                }
                else
                {
                    frame.Events.MechanicTutorialCompleted();
                    Debug.Log("[Tutorial] " + tutorial.ID.Value + " completed");
                }
            }
        }
    }
}
