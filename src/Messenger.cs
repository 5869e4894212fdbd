/*
 * Routes typed broadcasts through one shared table of delegates indexed by the Messages enum. The
 * non-generic class and the one-, two- and three-argument generic classes each keep a reference to
 * MessengerInternal._eventTable. Adding and removing combine or subtract the handler on that
 * slot's multicast delegate, and Broadcast invokes the slot with the given arguments.
 */
using System;
using UnityEngine;

public static class Messenger
{
    private static Delegate[] eventTable = MessengerInternal._eventTable;
    
    //No parameters
    public static void AddListener(Messages eventType, Callback handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        // Combining with an empty slot yields the handler itself, and removing the last handler
        // leaves the slot null. The explicit cast throws if the slot holds a delegate of another
        // signature.
        eventTable[(int)eventType] = (Callback)eventTable[(int)eventType] + handler;
    }
    
    public static void RemoveListener(Messages eventType, Callback handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[(int)eventType] = (Callback)eventTable[(int)eventType] - handler;
    }
    
    public static void Broadcast(Messages eventType)
    {
        // The as-cast makes an empty slot, or one holding another signature, a silent no-op.
        Callback callback = eventTable[(int)eventType] as Callback;
        if (callback != null) { callback(); }
    }
}


//One parameter
public static class Messenger<T>
{
    /// <summary>
    /// Each closed generic type gets its own static field, but all of them point at the same array,
    /// so Messenger&lt;Levels&gt; and Messenger&lt;bool&gt; share slots.
    /// </summary>
    private static Delegate[] eventTable = MessengerInternal._eventTable;

    public static void AddListener(Messages eventType, Callback<T> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[(int)eventType] = (Callback<T>)eventTable[(int)eventType] + handler;
    }
    
    public static void RemoveListener(Messages eventType, Callback<T> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[(int)eventType] = (Callback<T>)eventTable[(int)eventType] - handler;
    }
    
    public static void Broadcast(Messages eventType, T arg1)
    {
        Callback<T> callback = eventTable[(int)eventType] as Callback<T>;
        if (callback != null) { callback(arg1); }
    }
}

//Two parameters
public static class Messenger<T, U>
{
    /// <summary>
    /// Uses the same slots as the other messenger classes.
    /// </summary>
    private static Delegate[] eventTable = MessengerInternal._eventTable;

    public static void AddListener(Messages eventType, Callback<T, U> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[(int)eventType] = (Callback<T, U>)eventTable[(int)eventType] + handler;
    }
    
    public static void RemoveListener(Messages eventType, Callback<T, U> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[(int)eventType] = (Callback<T, U>)eventTable[(int)eventType] - handler;
    }
    
    public static void Broadcast(Messages eventType, T arg1, U arg2)
    {
        Callback<T, U> callback = eventTable[(int)eventType] as Callback<T, U>;
        if (callback != null) { callback(arg1, arg2); }
    }
}

//Three parameters
public static class Messenger<T, U, V>
{
    private static Delegate[] eventTable = MessengerInternal._eventTable;

    public static void AddListener(Messages eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[(int)eventType] = (Callback<T, U, V>)eventTable[(int)eventType] + handler;
    }
    
    public static void RemoveListener(Messages eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[(int)eventType] = (Callback<T, U, V>)eventTable[(int)eventType] - handler;
    }
    
    public static void Broadcast(Messages eventType, T arg1, U arg2, V arg3)
    {
        Callback<T, U, V> callback = eventTable[(int)eventType] as Callback<T, U, V>;
        if (callback != null) { callback(arg1, arg2, arg3); }
    }
}
