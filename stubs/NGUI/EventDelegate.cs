// Stand-in for NGUI's EventDelegate: a callback kept in a widget's event list.
using System;
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    public Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public void Execute()
    {
        if (callback != null)
            callback();
    }

    // Runs every delegate of the list (a copy, so callbacks may change the list).
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
                del.Execute();
        }
    }
}
