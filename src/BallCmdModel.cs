/*
 * Holds the client's copy of battle-scene state sent by the server and routes scene messages.
 * OnLoginResult stores the local player, the map and full snapshots of players, scene objects,
 * bombs and scene items, then switches the game to the Battle stage. While SceneInterface reports
 * IsLoadBattleStep, each add or remove message only edits these buffered lists, skipping ids
 * already present. Otherwise the message goes straight to SceneManager, BombMgr or SceneInterface
 * to act on live objects. Move, revive and death messages act on fighters found by id, and
 * GAME_PRE_SIZE converts between the server's integer coordinates and world units.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;
using usercmd;

public class BallCmdModel : Singleton<BallCmdModel>
{
    public static float m_fHeroMoveSpeed = 10;
    public MsgPlayer Self { get; set; }
    public uint MapID { get; set; }
    
    public List<MsgPlayer> m_ListPlayer;
    public List<MsgSceneObj> m_ListSceneObj;
    public List<MsgBomb> m_ListBomb;
    public List<MsgSceneItem> m_ListSceneItem;
    /// <summary>
    /// Scale between world units and network integers: world 12.5 is sent as 1250, and 1250
    /// received becomes 12.5.
    /// </summary>
    public const float GAME_PRE_SIZE = 100.0f;

    public BallCmdModel()
    {
        m_ListPlayer = new List<MsgPlayer>();
        m_ListSceneObj = new List<MsgSceneObj>();
        m_ListBomb = new List<MsgBomb>();
        m_ListSceneItem = new List<MsgSceneItem>();
    }

    /// <summary>
    /// Only the direction is scaled here; curPosX and curPosZ are passed on unchanged, so callers
    /// supply them already in network units. A direction of (0.707, 0, 0.707) gives dirX and dirZ
    /// of 70 each, because the cast drops the fraction.
    /// </summary>
    public void ReqFighterMove(Vector3 dir, int curPosX, int curPosZ)
    {
		int dirX = (int)(dir.x*GAME_PRE_SIZE);
		int dirZ = (int)(dir.z*GAME_PRE_SIZE);
        NetworkUpdater.instance.ReqPlayerMove(dirX, dirZ, curPosX, curPosZ);
    }

    public void AddPlayerMove(PlayerMove moveData)
    {
        var fighter = Singleton<SceneManager>.Instance.FindFighterByID(moveData.Id);
        // Moves for fighters that are missing, have no behaviour data or are already dead are
        // dropped.
        if (fighter == null || fighter.BHTreeData == null || fighter.BHTreeData.m_blIsDead) return;
		
        float posX = moveData.nextposx / GAME_PRE_SIZE;
		float posZ = moveData.nextposz / GAME_PRE_SIZE;
		Vector3 pos = new Vector3(posX, 0, posZ);
		// The direction runs from the fighter's current position toward the server's next position
		// and is scaled to unit length. If the fighter already stands there, the direction stays
		// zero.
		Vector3 dir = pos - fighter.Transform.position;
        dir.Normalize();

        // Only non-Hero fighters are turned to face the move here. A zero direction gives no
        // facing, so it is skipped.
        if (!(fighter is Hero) && !dir.Equals(Vector3.zero))
        {
			fighter.SetMoveDirQuaternion(dir);
        }
        fighter.BHTreeData.SetMoveData(dir, pos, moveData.isStop);
    }
	
	public void OnLoginResult(MsgLoginResult result)
	{
	    // A login result that arrives while the Battle stage is already active is ignored, so the
	    // running scene keeps its current snapshot.
	    if ( Singleton<GameStageMachine>.Instance.m_curStageType != GameStageMachine.StageType.Battle)
        {
            Self = result.Self;
            MapID = result.MapId;

            // Each list is cleared before it is refilled, so the new snapshot replaces any earlier
            // one rather than adding to it.
            if (m_ListPlayer != null)
            {
                m_ListPlayer.Clear();
                m_ListPlayer.AddRange(result.Others);
            }

            if (m_ListSceneObj != null)
            {
                m_ListSceneObj.Clear();
                m_ListSceneObj.AddRange(result.Objs);
				StringBuilder msg = new StringBuilder();
				foreach( MsgSceneObj monste in result.Objs )
				{
					msg.Append(monste.id.ToString());
					msg.Append("["+monste.cellx+","+monste.cellz+"]");
					msg.Append("|");
				}
            }

            if (m_ListBomb != null)
            {
                m_ListBomb.Clear();
                m_ListBomb.AddRange(result.Bombs);
                StringBuilder msg = new StringBuilder();
                foreach (var bomb in m_ListBomb)
                {
                    msg.Append(bomb.id.ToString());
                    msg.Append("|");
                }
            }

            if (m_ListSceneItem != null)
            {
                m_ListSceneItem.Clear();
                m_ListSceneItem.AddRange(result.Sitems);
            }


            // The stage change comes last, after Self, MapID and all four lists already hold the
            // new snapshot.
            Singleton<GameStageMachine>.Instance.ChangeStage(GameStageMachine.StageType.Battle);
            
        }
    }
    
    public void AddPlayerReLife(MsgRelife relife)
    {
        var fighter = Singleton<SceneManager>.Instance.FindFighterByID(relife.Id);
        // A revive is dropped for fighters that are missing or not finished loading.
        if (fighter == null || !fighter.IsLoadFinised) return;
        // Order matters: the behaviour data and the fighter are reset first, then the server
        // position (divided by GAME_PRE_SIZE) is applied, and finally the behaviour tree returns
        // to its Idle selector.
        fighter.BHTreeData.ReLife();
        fighter.ReLife();
        float posX = relife.Realposx / GAME_PRE_SIZE;
        float posZ = relife.Realposz / GAME_PRE_SIZE;
        Vector3 pos = new Vector3(posX, 0, posZ);
        fighter.Position = pos;
        fighter.BHTreeMgr.ChangeSelectorByType(BHTreeSelectorType.Idle);
    }

    public void AddPlayerDeath(MsgDeath death)
    {
        var fighter = Singleton<SceneManager>.Instance.FindFighterByID(death.Id);
        // If the fighter is not ready, only the local player's death is kept, as a flag on Self.
        // Deaths of other fighters that are not ready are dropped.
        if (fighter == null || !fighter.IsLoadFinised)
        {
            if (Self != null && Self.id == death.Id)
                Self.BDead = true;
            return;
        }
        fighter.BHTreeData.SetDead();
    }

    public void AddHeroDeath(DeathBox death)
    {
        var fighter = Singleton<SceneManager>.Instance.FindFighterByID(death.Id);
        if (fighter == null || !fighter.IsLoadFinised)
        {
            if (Self != null && Self.id == death.Id)
                Self.BDead = true;
            return;
        }
        // The death box is stored in BattleDataModel only for a Hero, where m_msgDeath exposes it.
        if (fighter is Hero)
        {
            Singleton<BattleDataModel>.Instance.SetMsgDeath(death);
        }
        fighter.BHTreeData.SetDead();
    }

    /// <summary>
    /// Linear search by id, where a null list counts as not found. The overloads below do the same
    /// for players and scene objects.
    /// </summary>
    bool IsContains(List<MsgBomb> bombs, uint id)
    {
        if (bombs == null)
            return false;
        for (int i = 0; i < bombs.Count; i++)
        {
            if (bombs[i].id == id)
                return true;
        }
        return false;
    }

    public void AddBomb(List<MsgBomb> bombLists)
    {
        // During battle loading, bombs only go into the buffered list and ids already present are
        // skipped. After loading, BombMgr creates them directly.
        if (Singleton<SceneInterface>.Instance.IsLoadBattleStep)
        {
            if (bombLists == null || bombLists.Count == 0)
            {
                return;
            }

            for (int i = 0; i < bombLists.Count; i++)
            {
                if (!IsContains(m_ListBomb, bombLists[i].id))
                {
                    m_ListBomb.Add(bombLists[i]);
                }
            }
        }
        else
        {
            Singleton<BombMgr>.Instance.CreateBomb(bombLists);
        }
        
    }
    public void RemoveBomb(MsgBombExp bombExp)
    {
        // This follows the same rule as AddBomb. During loading, the exploded bomb is removed from
        // the buffer by id; afterwards BombMgr handles the explosion.
        if (Singleton<SceneInterface>.Instance.IsLoadBattleStep)
        {
            if (m_ListBomb == null || m_ListBomb.Count == 0)
            {
                return;
            }
            for (int i = 0; i < m_ListBomb.Count; i++)
            {
                if (m_ListBomb[i].id == bombExp.Id)
                {
                    m_ListBomb.RemoveAt(i);
                }
            }
        }
        else
        {
            Singleton<BombMgr>.Instance.OnMsgBombExp(bombExp);
        }
        
    }

    #region localPlayer
    bool IsContains(List<MsgPlayer> players, ulong id )
    {
        if (players == null)
            return false;
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].id == id)
                return true;
        }
        return false;
    }
    
    public void AddPlayer(MsgPlayer player)
    {
        if (Singleton<SceneInterface>.Instance.IsLoadBattleStep)
        {
            // The local player is never buffered alongside the others, because Self already holds
            // it in its own field.
            if (Self != null && player.id == Self.id)
                return;
            if (!IsContains(m_ListPlayer, player.id))
            {
                m_ListPlayer.Add(player);
            }
        }
        else
        {
            Singleton<SceneManager>.Instance.CreatePlayer(player);
        }   
    }

    /// <summary>
    /// The end-of-room message is stored in BattleDataModel before the GameOver panel opens, after
    /// the battle and hero-dead panels close. SceneManager is told last.
    /// </summary>
    public void RoomEnd(MsgEndRoom msg)
    {
        Singleton<UIManager>.Instance.CloseUI(UIPanelName.BattleUI);
        Singleton<UIManager>.Instance.CloseUI(UIPanelName.HeroDead);
        Singleton<BattleDataModel>.Instance.SetMsgEndRoom(msg);
        Singleton<UIManager>.Instance.ShowUI(UIPanelName.GameOver);

        Singleton<SceneManager>.Instance.RoomEnd();
    }
    
    public void RemovesPlayer(ulong id)
    {
        // While loading, the player is removed from the buffer by id; afterwards SceneManager
        // removes the live player.
        if (Singleton<SceneInterface>.Instance.IsLoadBattleStep)
        {
            if (m_ListPlayer == null || m_ListPlayer.Count == 0)
            {
                return;
            }
            for (int i = 0; i < m_ListPlayer.Count; i++)
            {
                if (m_ListPlayer[i].id == id)
                {
                    m_ListPlayer.RemoveAt(i);
                }
            }
        }
        else
        {
            Singleton<SceneManager>.Instance.RemovePlayer(id);
        }
        
    }
    #endregion
    #region NPC
    bool IsContains(List<MsgSceneObj> objs, uint id)
    {
        if (objs == null)
            return false;
        for (int i = 0; i < objs.Count; i++)
        {
            if (objs[i].id == id)
                return true;
        }
        return false;
    }

    public void AddCellObj(List<MsgSceneObj> objs)
    {
        // Scene objects follow the bomb rule: during loading they are buffered and de-duplicated
        // by id, otherwise SceneManager creates them.
        if (Singleton<SceneInterface>.Instance.IsLoadBattleStep)
        {
            if (objs == null || objs.Count == 0)
            {
                return;
            }
            for (int i = 0; i < objs.Count; i++)
            {
                if (!IsContains(m_ListSceneObj, objs[i].id))
                {
                    m_ListSceneObj.Add(objs[i]);
                }
            }
        }
        else
        {
            Singleton<SceneManager>.Instance.CreateNpc(objs);
        }
        
    }

    public void OnKillObj(uint id)
    {
        // During loading, a killed object is only removed from the buffer; afterwards
        // SceneInterface removes the live object.
        if (Singleton<SceneInterface>.Instance.IsLoadBattleStep)
        {
            if (m_ListSceneObj == null || m_ListSceneObj.Count == 0)
            {
                return;
            }
            for (int i = 0; i < m_ListSceneObj.Count; i++)
            {
                if (m_ListSceneObj[i].id == id)
                {
                    m_ListSceneObj.RemoveAt(i);
                }
            }
        }
        else
        {
            Singleton<SceneInterface>.Instance.KillNpc(id);
        }
        
    }
    #endregion
    #region Props
    /// <summary>
    /// Unlike the other lookups, this returns the matching item or null, so RemoveSceneItem can
    /// remove that exact instance.
    /// </summary>
    MsgSceneItem IsContains(List<MsgSceneItem> items, uint id)
    {
        if (items == null)
            return null;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].id == id)
                return items[i];
        }
        return null;
    }
    public void AddSceneItem(List<MsgSceneItem> items)
    {
        if (Singleton<SceneInterface>.Instance.IsLoadBattleStep)
        {
            if (items == null || items.Count == 0)
            {
                return;
            }
            for (int i = 0; i < items.Count; i++)
            {
                if (IsContains(m_ListSceneItem, items[i].id) == null)
                {
                    m_ListSceneItem.Add(items[i]);
                }
            }
        }
        else
        {
            Singleton<SceneManager>.Instance.CreateScenesItem(items);
        }
        
    }

    public void RemoveSceneItem(List<SItemDelInfo> items)
    {
        // Delete entries carry only ids, so each item is looked up first and removed only if
        // found. After loading, SceneManager removes the live props instead.
        if (Singleton<SceneInterface>.Instance.IsLoadBattleStep)
        {
            if (items == null || items.Count == 0)
            {
                return;
            }
            MsgSceneItem msgSceneItem = null;
            for (int i = 0; i < items.Count; i++)
            {
                msgSceneItem = IsContains(m_ListSceneItem, items[i].id);
                if (msgSceneItem != null)
                {
                    m_ListSceneItem.Remove(msgSceneItem);
                }
            }
        }
        else
        {
            Singleton<SceneManager>.Instance.RemoveProp(items);
        }
    }
	#endregion
    /// <summary>
    /// Empties only the four buffered lists; Self and MapID keep their values.
    /// </summary>
    public void Clear()
    {
        if (m_ListPlayer != null)
        {
            m_ListPlayer.Clear();
        }

        if (m_ListSceneObj != null)
        {
            m_ListSceneObj.Clear();
        }

        if (m_ListBomb != null)
        {
            m_ListBomb.Clear();
        }

        if (m_ListSceneItem != null)
        {
            m_ListSceneItem.Clear();
        }
    }
}
