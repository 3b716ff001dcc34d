/*
 * Checks the timer heap and the event dispatcher by hand. Timers fire only when Tick is called,
 * with real sleeps between calls, and the dispatcher is a fresh instance.
 */
using System.Collections.Generic;
using System.Threading;
using Xunit;

public class BaseClassTests
{
    [Fact]
    public void TimerHeap_RepeatsFiresOnceAndDeletes()
    {
        int repeat = 0, once = 0, deleted = 0;
        uint repeatId = TimerHeap.AddTimer(0, 10, () => repeat++);
        uint onceId = TimerHeap.AddTimer(0, 0, () => once++);
        uint deletedId = TimerHeap.AddTimer(0, 0, () => deleted++);
        // Timer ids are nonzero and rise in the order the timers were added.
        Assert.True(repeatId > 0 && onceId > repeatId && deletedId > onceId);
        // Deleted before any tick, so this timer never fires.
        TimerHeap.DelTimer(deletedId);
        for (int i = 0; i < 5; i++)
        {
            TimerHeap.Tick();
            Thread.Sleep(15);
        }
        TimerHeap.DelTimer(repeatId);
        int stopped = repeat;
        Thread.Sleep(15);
        TimerHeap.Tick();
        // Five ticks about 15 ms apart with a 10 ms interval give at least three repeats. Once
        // deleted, a later tick adds none, and an interval of 0 fires only once.
        Assert.True(stopped >= 3);
        Assert.Equal(stopped, repeat);
        Assert.Equal(1, once);
        Assert.Equal(0, deleted);
    }

    [Fact]
    public void EventDispatcher_AddsDispatchesAndRemoves()
    {
        EventDispatcher dispatcher = new EventDispatcher();
        List<string> got = new List<string>();
        System.Action<BaseEvent> listener = e => got.Add(e.Type);
        dispatcher.AddEventListener("a", listener);
        Assert.True(dispatcher.HasEventListener("a"));
        dispatcher.DispatchEvent(new BaseEvent("a"));
        dispatcher.DispatchEvent(new BaseEvent("b"));
        dispatcher.RemoveEventListener("a", listener);
        dispatcher.DispatchEvent(new BaseEvent("a"));
        // Only the first "a" arrives: "b" has no listener, and the last "a" comes after removal.
        Assert.Equal(new[] { "a" }, got);
        Assert.False(dispatcher.HasEventListener("a"));
    }
}
