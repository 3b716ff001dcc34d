using System;

/// <summary>
/// Interface definition for a class that allows listeners to be added and removed,
/// and that can transmit events to those listeners when they occur.
/// </summary>
public interface IEventDispatcher
{
    bool HasEventListener( string type );

    void AddEventListener( string type, Action<BaseEvent> listener );

    void RemoveEventListener( string type, Action<BaseEvent> listener );

    void DispatchEvent( BaseEvent evt );
}
