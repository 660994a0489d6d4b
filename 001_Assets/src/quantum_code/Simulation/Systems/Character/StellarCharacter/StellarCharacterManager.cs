/*
 * Links a Unity view of a simulated character to its simulation components and reacts to
 * simulation events about that character. OnInstantiated must run first: it fills Data from the
 * entity's GameEntity and StellarCharacter components, registers it with the simulation system,
 * renames the GameObject, subscribes four handlers and then sends a command reporting the load.
 * Every handler receives events for all entities and returns early unless the event's entity
 * equals Data.EntityRef. The loaded and activated flags keep the load report and the online player
 * setup to once per instance.
 */
using System;
using UnityEngine;
using Quantum;

public class StellarCharacterManager : StellarMonoBehaviour
{
    public EntityView CharacterEntity;
    /// <summary>
    /// Searched by ID in TryGetFootstepSFXEventDefinition; an empty array means no footstep sound
    /// ever plays.
    /// </summary>
    public FootstepSFXEventDefinition[] FootstepSFXEvents = new FootstepSFXEventDefinition[0];
    [NonSerialized]
    public StellarCharacterData Data;

    protected bool loaded = false;
    /// <summary>
    /// Set on first activation so the online player setup runs once, while the activated event
    /// below is raised on every activation.
    /// </summary>
    private bool activated = false;

    public virtual void OnInstantiated(Frame frame)
    {
        Data.StellarCharacterManager = this;
        Data.EntityView = CharacterEntity;
        Data.EntityRef = CharacterEntity.EntityRef;
        frame.TryGet(CharacterEntity.EntityRef, out GameEntity gameEntity);
        Data.GameEntity = gameEntity;
        frame.TryGet(CharacterEntity.EntityRef, out StellarCharacter stellarCharacter);
        Data.StellarCharacter = stellarCharacter;
        Data.PlayerRef = stellarCharacter.PlayerRef;
        Data.CharacterID = stellarCharacter.CharacterID;

        simulationSystem.AddCharacterToPlayer(Data);

        int player = (int)stellarCharacter.PlayerRef;
        string characterID = CharacterID.GetHashString(Data.CharacterID).Value;
        // For player 1 whose view object is named "Char", the name becomes "Player1 - (<id>)
        // (Char)", keeping the old name at the end.
        CharacterEntity.gameObject.name = string.Format("Player{0} - ({1}) ({2})", player.ToString(), characterID, CharacterEntity.gameObject.name);

        // Subscribing before the command goes out puts the handlers in place before the simulation
        // responds to it.
        QuantumEvent.Subscribe<EventOnCharacterLoaded>(this, OnCharacterLoaded);
        QuantumEvent.Subscribe<EventOnCharacterActivation>(this, OnCharacterActivation);
        QuantumEvent.Subscribe<EventOnCharacterDeactivation>(this, OnCharacterDeactivation);
        QuantumEvent.Subscribe<EventPlayCharacterFootstepSFX>(this, OnPlayCharacterFootstepSFX);

        CommandNotifyCharacterLoaded command = new CommandNotifyCharacterLoaded
        {
            CharacterEntity = Data.EntityRef,
            CharacterID = Data.StellarCharacter.CharacterID,
        };

        simulationSystem.SendCommand(command);
        StellarEvents.CharacterCreated?.Invoke(Data);
    }

    public void OnCharacterLoaded(EventOnCharacterLoaded callback)
    {
        // Check if callback is for this entity
        if (callback.Entity != Data.EntityRef)
            return;

        // Repeated load events for this entity are ignored, so CharacterLoaded reaches the
        // simulation system at most once per instance.
        if (loaded) 
            return;

        string characterID = CharacterID.GetValue(Data.CharacterID);
        CustomLog.Print($"Character loaded. Player: {(string)Data.StellarCharacter.Nickname}, character: {characterID}, costume: {Data.GameEntity.CostumeIndex.ToString()}");

        simulationSystem.CharacterLoaded();
        loaded = true;
    }

    private void OnCharacterActivation(EventOnCharacterActivation callback)
    {
        // Check if callback is for this entity
        if (callback.Entity != Data.EntityRef)
            return;

        StellarEvents.CharacterActivated?.Invoke(Data);

        if (!activated)
        {
            activated = true;
            if (onlineSystem.OnlineActive && simulationSystem.IsLocalPlayer(Data.PlayerRef))
            {
                onlineSystem.OnlinePlayerRef = Data.PlayerRef;
                // Only the first input slot takes the player index; the count check skips this
                // when the list is empty.
                if (inputSystem.PlayersInputData.Count > 0)
                    inputSystem.PlayersInputData[0].PlayerIndex = (int)Data.PlayerRef;
            }
        }
    }

    private void OnCharacterDeactivation(EventOnCharacterDeactivation callback)
    {
        // Check if callback is for this entity
        if (callback.Entity != Data.EntityRef)
            return;

        StellarEvents.CharacterDeactivated?.Invoke(Data);
    }

    protected virtual void OnPlayCharacterFootstepSFX(EventPlayCharacterFootstepSFX callback)
    {
        // Check if callback is for this entity
        if (callback.Entity != Data.EntityRef)
            return;

        // An event ID with no matching definition, or a definition whose audio event doesn't
        // exist, plays nothing.
        if (TryGetFootstepSFXEventDefinition(callback.EventID, out FootstepSFXEventDefinition footSFXEvent))
        {
            //Play the footstep sound
            if (audioSystem.EventExist(footSFXEvent.SFXEventName)) 
                audioSystem.PlaySFX(AudioInstanceCategoryID.General, footSFXEvent.SFXEventName, EntityRef.None, Data.EntityView.transform.position, 0, callback.Entity.Index);
        }
    }

    /// <summary>
    /// Empty hook for subclasses, given the frame and a pointer to the entity's GameEntity
    /// component.
    /// </summary>
    public virtual unsafe void OnUpdate(Frame frame, GameEntity* gameEntity)
    {

    }

    public GameEntityManager GetGameEntityManager()
    {
        return Data.EntityView.GetComponent<GameEntityManager>();
    }

    /// <summary>
    /// Linear search; with duplicate IDs the first entry wins, and with no match it returns false
    /// and leaves the out value default.
    /// </summary>
    public bool TryGetFootstepSFXEventDefinition(int id, out FootstepSFXEventDefinition footSFXEvent)
    {
        footSFXEvent = default;

        for (int i = 0; i < FootstepSFXEvents.Length; i++)
        {
            if (id == FootstepSFXEvents[i].ID)
            {
                footSFXEvent = FootstepSFXEvents[i];
                return true;
            }
        }

        return false;
    }
}

[Serializable]
public struct StellarCharacterData
{
    public EntityRef EntityRef;
    public EntityView EntityView;
    public StellarCharacterManager StellarCharacterManager;
    public StellarCharacter StellarCharacter;
    public GameEntity GameEntity;
    public PlayerRef PlayerRef;
    public int CharacterID;

    public CharacterDetails GetCharacterDetails() => StellarManager.Instance.Data.CharactersDetails.GetCharacterDetails(CharacterID);

    /// <summary>
    /// Checked against the simulation system's verified frame on each call, not against the fields
    /// stored here.
    /// </summary>
    public unsafe bool IsNPC() => EntityUtils.TryGetStellarNPC(StellarManager.Instance.SimulationSystem.VerifiedFrame, EntityRef, out _);
}
