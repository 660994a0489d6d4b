/*
 * Keeps the stage's main PlayableDirector playing and aligned with the simulation. OnEnable
 * subscribes to EventSyncTimeline and restores the time saved by OnDisable. Update restarts
 * playback from savedTime whenever the director is not playing.
 */
using UnityEngine;
using UnityEngine.Playables;
using Quantum;
using UnityEngine.Timeline;

public class StageManager : StellarMonoBehaviour
{
    public PlayableDirector MainTimeline;
    protected double savedTime;

    protected virtual void OnEnable()
    {
        QuantumEvent.Subscribe<EventSyncTimeline>(this, SyncTimeline);
        MainTimeline.time = savedTime;
    }

    protected virtual void Start()
    {

        MainTimeline.Play();

    }

    protected virtual void OnDisable()
    {
        savedTime = MainTimeline.time;
        MainTimeline.Stop();

    }
    protected virtual void Update()
    {
        // savedTime changes only in OnDisable, so any stop while enabled resumes from the last
        // disable point.
        if (MainTimeline.state != PlayState.Playing)
        {
            MainTimeline.time = savedTime;
            MainTimeline.Play();

        }
    }

    public void SyncTimeline(EventSyncTimeline callback)
    {
        if (MainTimeline != null)
        {
            // The event's SyncValue is divided by the timeline's editor frame rate to get seconds.
            // For example, 120 at 60 fps sets the time to 2 s.
            double frameRate = (MainTimeline.playableAsset as TimelineAsset).editorSettings.frameRate;

            double time = callback.SyncValue.AsFloat / frameRate;

            MainTimeline.time = time;



        }

    }

}
