/*
 * Base HUD that tracks whether match input is enabled: Initialize clears the flag and subscribes
 * the handler that sets it, Reload only clears it and relies on that subscription, and subclasses
 * override OnUpdate, called every frame.
 */
using System;
using Quantum;

public class StellarGameModeHUD : StellarMonoBehaviour
{
    [NonSerialized]
    public bool MatchInputEnabled;

    private void Update()
    {
        OnUpdate();
    }

    public virtual void Initialize()
    {
        MatchInputEnabled = false;
        QuantumEvent.Subscribe<EventOnPlayersInputEnabled>(this, OnPlayersInputEnabled);
    }

    public virtual void Reload()
    {
        MatchInputEnabled = false;
    }

    protected virtual void OnPlayersInputEnabled(EventOnPlayersInputEnabled callback)
    {
        MatchInputEnabled = true;
    }

    protected virtual void OnUpdate() { }
}
