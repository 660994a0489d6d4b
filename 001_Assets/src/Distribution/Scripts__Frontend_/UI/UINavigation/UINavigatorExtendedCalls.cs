/*
 * Routes two generic navigation signals, increment and decrement, to per-direction UnityEvents
 * that carry a player index. Each direction has its own public toggle and its own serialized
 * event, and the attribute on each event names the toggle it belongs to. Increment prefers Right
 * over Down, and decrement prefers Left over Up. At most one event fires per call. Callers can
 * query the IsIncrementElementEnabled and IsDecrementElementEnabled methods to learn whether a
 * call would fire anything.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class UINavigatorExtendedCalls : MonoBehaviour
{
    public bool UpEnabled;
    [ShowIfBoolAttribute("UpEnabled", true)]
    [SerializeField] public UpOverflowEventClass UpOverflowEvent;

    public bool DownEnabled;
    [ShowIfBoolAttribute("DownEnabled", true)]
    [SerializeField] public DownOverflowClass DownOverflowEvent;

    public bool LeftEnabled;
    [ShowIfBoolAttribute("LeftEnabled", true)]
    [SerializeField] public LeftOverflowClass LeftOverflowEvent;

    public bool RightEnabled;
    [ShowIfBoolAttribute("RightEnabled", true)]
    [SerializeField] public RightOverflowClass RightOverflowEvent;

    [Serializable]
    public class UpOverflowEventClass : UnityEvent<int> { }

    [Serializable]
    public class DownOverflowClass : UnityEvent<int> { }

    [Serializable]
    public class LeftOverflowClass : UnityEvent<int> { }

    [Serializable]
    public class RightOverflowClass : UnityEvent<int> { }

    public bool IsIncrementElementEnabled()
    {
        // Checks the same two toggles that ProcessIncrementElement uses, so a true result means
        // that a call there invokes an event.
        return RightEnabled || DownEnabled;
    }

    public bool IsDecrementElementEnabled()
    {
        return LeftEnabled || UpEnabled;
    }

    public void ProcessIncrementElement(int playerIndex)
    {
        // Right takes priority: with both Right and Down enabled, only RightOverflowEvent fires,
        // and with neither enabled nothing happens.
        if (RightEnabled)
        {
            RightOverflowEvent.Invoke(playerIndex);
        }
        else if (DownEnabled)
        {
            DownOverflowEvent.Invoke(playerIndex);
        }
    }

    public void ProcessDecrementElement(int playerIndex)
    {
        // Left wins over Up in the same way, and nothing fires when both are off.
        if (LeftEnabled)
        {
            LeftOverflowEvent.Invoke(playerIndex);
        }
        else if (UpEnabled)
        {
            UpOverflowEvent.Invoke(playerIndex);
        }
    }
}
