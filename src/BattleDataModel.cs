/*
 * Keeps battle-wide data for the UI: the leaderboard players and room countdown from MsgTop, the
 * last hero death box and the end-of-room message.
 */
using System.Collections.Generic;
using UnityEngine;
using usercmd;

public class BattleDataModel : Singleton<BattleDataModel>
{
    public List<MsgPlayer> TopPlayers { get; private set; }

    public uint RoomTime;
    public float SrcRoomTime;
    public void UpdateTopPlayers(MsgTop msg)
    {
        TopPlayers = msg.players;
        // The start time resets only when EndTime changes, so repeated updates carrying the same
        // value keep the countdown running.
        if (RoomTime != msg.EndTime)
        {
            SrcRoomTime = Time.realtimeSinceStartup;
        }
        RoomTime = msg.EndTime;
        EventDispatcher.Instance.DispatchEvent(new BattleEvent(BattleEvent.Refresh_TopPlayers));
    }

    public uint GetLastTime()
    {
        // Elapsed time is counted in whole seconds. With RoomTime 300 and 12.7 s elapsed, pass is
        // 12 and the method returns 288; it never goes below zero.
        var pass = (uint)(Time.realtimeSinceStartup - SrcRoomTime);
        return RoomTime <= pass ? 0 : (RoomTime - pass);
    }

    public DeathBox m_msgDeath { get; private set; }
    public void SetMsgDeath(DeathBox msg)
    {
        m_msgDeath = msg;
    }
    
    public bool m_blIsEndRoom { get; set; }
    public MsgEndRoom m_msgEndRoom { get; private set; }
    public void SetMsgEndRoom(MsgEndRoom msg)
    {
        m_msgEndRoom = msg;
        // The end-room flag is raised only when the message lists players, and nothing here lowers
        // it.
        if (m_msgEndRoom.players != null &&
            m_msgEndRoom.players.Count > 0)
        {
            m_blIsEndRoom = true;
        }
    }

    public void Clear()
    {
        if (TopPlayers!=null)
            TopPlayers.Clear();
        RoomTime = 0;
        SrcRoomTime = 0;
    }
}
