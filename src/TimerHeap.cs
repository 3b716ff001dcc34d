/*
 * Timers in milliseconds, fired by Tick from MainEntry.Update. AddTimer(start, interval, handler)
 * fires the handler start ms from now, then every interval ms (0: once). Ids start at 1 and are
 * never reused; DelTimer stops one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

public static class TimerHeap
{
    class TimerData
    {
        public uint id;
        public long nextTime;
        public int interval;
        public Action handler;
    }

    private static uint _nextId = 0;
    private static readonly Stopwatch _watch = Stopwatch.StartNew();
    private static SortedDictionary<uint, TimerData> _timers = new SortedDictionary<uint, TimerData>();

    public static uint AddTimer(uint start, int interval, Action handler)
    {
        TimerData timer = new TimerData();
        timer.id = ++_nextId;
        timer.nextTime = _watch.ElapsedMilliseconds + start;
        timer.interval = interval;
        timer.handler = handler;
        _timers.Add(timer.id, timer);
        return timer.id;
    }

    public static void DelTimer(uint id)
    {
        _timers.Remove(id);
    }

    public static void Tick()
    {
        long now = _watch.ElapsedMilliseconds;
        List<TimerData> due = new List<TimerData>();
        foreach (TimerData timer in _timers.Values)
        {
            if (timer.nextTime <= now)
            {
                due.Add(timer);
            }
        }
        foreach (TimerData timer in due)
        {
            // A handler may have deleted this timer already.
            if (!_timers.ContainsKey(timer.id))
            {
                continue;
            }
            if (timer.interval > 0)
            {
                timer.nextTime = now + timer.interval;
            }
            else
            {
                _timers.Remove(timer.id);
            }
            timer.handler();
        }
    }
}
