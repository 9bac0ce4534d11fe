using System;
using System.Collections.Generic;

/// <summary>
/// Base of all messages and the bus that carries them. Handlers are keyed by the type given to
/// Subscribe and Dispatch, so a handler of TutorialMessages gets every message dispatched as
/// TutorialMessages, but not one dispatched as a nested type.
/// </summary>
public abstract class DalvarenMessage
{
    private static readonly Dictionary<Type, List<Action<DalvarenMessage>>> _handlers = new Dictionary<Type, List<Action<DalvarenMessage>>>();

    public static void Subscribe<T>(Action<DalvarenMessage> handler) where T : DalvarenMessage
    {
        List<Action<DalvarenMessage>> list;
        if (!_handlers.TryGetValue(typeof(T), out list))
        {
            list = new List<Action<DalvarenMessage>>();
            _handlers.Add(typeof(T), list);
        }
        list.Add(handler);
    }

    public static void Unsubscribe<T>(Action<DalvarenMessage> handler) where T : DalvarenMessage
    {
        List<Action<DalvarenMessage>> list;
        if (_handlers.TryGetValue(typeof(T), out list))
        {
            list.Remove(handler);
        }
    }

    /// <summary>
    /// Handlers run on a copy of the list, so one may unsubscribe while the message is delivered.
    /// </summary>
    public static void Dispatch<T>(T message) where T : DalvarenMessage
    {
        List<Action<DalvarenMessage>> list;
        if (!_handlers.TryGetValue(typeof(T), out list))
            return;

        foreach (var handler in list.ToArray())
        {
            handler(message);
        }
    }
}
