using System;
using UnityEngine;

/// <summary>
/// The listener table every Messenger shares, one slot per message; all listeners of one message
/// must have the same signature, checked as each is added or removed.
/// </summary>
public static class MessengerInternal
{
    public static readonly Delegate[] _eventTable = new Delegate[Enum.GetValues(typeof(Messages)).Length];

    public static void OnListenerAdding(Messages eventType, Delegate listener)
    {
        CheckSignature(eventType, listener, "add");
    }

    public static void OnListenerRemoving(Messages eventType, Delegate listener)
    {
        CheckSignature(eventType, listener, "remove");
    }

    private static void CheckSignature(Messages eventType, Delegate listener, string action)
    {
        Delegate current = _eventTable[(int)eventType];
        if (current != null && current.GetType() != listener.GetType())
        {
            throw new InvalidOperationException(string.Format(
                "Cannot {0} a listener of type {1} for message {2}: its listeners are of type {3}.",
                action, listener.GetType(), eventType, current.GetType()));
        }
    }
}
