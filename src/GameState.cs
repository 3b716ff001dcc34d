/*
 * Holds one lazily created, process-wide record of the login flow and server states. The private
 * constructor starts the flow at LoginingState with SubState set to None, and LoginState keeps its
 * default value.
 */
using UnityNetwork;
using UnityEngine;

public class GameState
{
    public ServerState LoginState;
    public ServerState SubState;

    public FlowState CurLoginFlowState;

    private GameState()
    {
        CurLoginFlowState = FlowState.LoginingState;
        SubState = ServerState.None;
    }

    static GameState m_gameStateInstance = null;

    public static GameState GetInstance()
    {
        if (m_gameStateInstance == null)
        {
            m_gameStateInstance = new GameState();
        }
        return m_gameStateInstance;
    }
}
