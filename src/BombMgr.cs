/*
 * Tracks bombs and explosion effects for the scene. Bombs live in a dictionary keyed by server id.
 * They are created from server messages and moved by BombMove. They are removed either in
 * OnMsgBombExp, which spawns an Explode at the bomb's position, or in Update once they report not
 * alive. Explosion effects, including those from destroyed obstacles, go into a list that Update
 * ticks and prunes the same way. OnSelectBombInPush picks the nearest bomb in front of the hero,
 * and Clear disposes everything.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game;
using com.game.module.map;
using com.game.utils;
using com.u3d.bases.display.character;
using usercmd;

/// <summary>
/// 炸弹管理器
/// </summary>
public class BombMgr : Singleton<BombMgr>
{
    /// <summary>
    /// 放置的炸弹, Key = 物体唯一ID
    /// </summary>
    private Dictionary<ulong, Bomb> _DicBombs;
    /// <summary>
    /// Holds Explode and NpcExplode effects until Update finds them no longer alive.
    /// </summary>
    private List<UnitBase> _ListExplodes;

    public BombMgr()
    {
        _DicBombs = new Dictionary<ulong,Bomb>();
        _ListExplodes = new List<UnitBase>();
    }

    /// <summary>
    /// 创建炸弹
    /// </summary>
    public void CreateBomb(List<MsgBomb> list)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }

        foreach (MsgBomb info in list)
        {
            CreateBomb(info);
        }
    }

    //更新炸弹信息
    public void BombMove(BombMove move)
    {
        // Moves for unknown ids are ignored. A zero X and Z marks the bomb Idle and any other pair
        // marks it Moving. The next position is converted from hundredths, as in Bomb.SetInfo, so
        // nextposx 250 gives 2.5.
        if (_DicBombs.ContainsKey(move.Id))
        {
            Bomb bomb = _DicBombs[move.Id];
            bomb.m_BombState = move.X == 0 && move.Z == 0 ? Bomb.BombState.Idle : Bomb.BombState.Moving;
            _DicBombs[move.Id].m_vTargetPos = new Vector3(move.nextposx / 100f, 0, move.nextposz / 100f);
        }
    }


    //创建炸弹
	public void CreateBomb(MsgBomb msg)
	{
		if (msg == null) 
		{
			return;		
		}
		
		// A duplicate id is dropped, so the existing bomb and its model stay in place.
		if (_DicBombs.ContainsKey(msg.id))
		{
			return;
		}

		Bomb bomb = new Bomb();
		// The parent is assigned before SetInfo runs, so that SetInfo can attach the model to it.
		bomb.Parent = Singleton<SceneManager>.Instance.SceneParent;
        bomb.SetInfo(msg);
		_DicBombs.Add(msg.id, bomb);
	}
    //创建爆炸
    public void CreateExplode(Vector3 pos,int lastNum,BombConfig config, float splitTime,uint way)
    {
        // The effect is parented to the scene container and tracked until Update sees it not
        // alive.
        Explode effect = new Explode();
        effect.Parent = Singleton<SceneManager>.Instance.SceneParent;
        effect.Init(pos, lastNum, config, splitTime,way);
        _ListExplodes.Add(effect);
    }

    //创建障碍爆炸
    public void CreateNpcExplode(Npc npc)
    {
        if (npc == null)
        {
            return;
        }

        NpcExplode explode = new NpcExplode();
        explode.Parent = Singleton<SceneManager>.Instance.SceneParent;
        // The effect is placed at the obstacle's grid cell and uses the effect time and effect
        // name from the obstacle's NPC config.
        explode.Init(npc.m_cellX, npc.m_cellZ, npc._Info._npcConfig.EffectTime, npc._Info._npcConfig.EffectName);
        _ListExplodes.Add(explode);
    }

	//清除所有
	public void Clear()
	{
        //删除所有炸弹对象
		if (_DicBombs != null && _DicBombs.Count != 0)
		{
			// Every bomb is disposed first and the dictionary is emptied only after the loop.
			// Removing entries inside the foreach would break the enumeration.
			foreach (ulong keys in _DicBombs.Keys)
			{
                _DicBombs[keys].Dispose();
			}
			_DicBombs.Clear();
		}

        //清除爆炸
        if (_ListExplodes != null && _ListExplodes.Count != 0)
        {
            for (int i = 0; i < _ListExplodes.Count; i++)
            {
                _ListExplodes[i].Dispose();
            }
            _ListExplodes.Clear();
        }
	}

    public void OnMsgBombExp(MsgBombExp BombExp)
    {
        if (BombExp == null || _DicBombs == null)
        {
            return;
        }
        // Explosion messages for unknown ids are ignored.
        if (_DicBombs.ContainsKey(BombExp.Id))
        {
            Bomb bomb = _DicBombs[BombExp.Id];
            BombConfig config = bomb._Info._bombConfig;

            if (Equals(bomb._Info._msgBomb.ownerid, LocalDataManager.ID))
            {
                SoundManager.instance.PlayEffectSound(SoundType.Explode);
            }

            Vector3 pos = bomb.Position;
            // The server radius becomes the explosion length, 0.05 is passed as the split time,
            // and the centre direction marks the blast origin.
            CreateExplode(pos, (int)BombExp.radius, config, 0.05f, (uint)DirectionStepLength.EN_Direction_Center);
            // The position is read before Dispose, so the explosion appears at the bomb's last
            // location. The entry is removed afterwards.
            bomb.Dispose();
            _DicBombs.Remove(BombExp.Id);
        }
    }
	//更新炸弹
	public void Update()
	{
        if (_DicBombs != null && _DicBombs.Count > 0)
		{
			//遍历,调用炸弹的更新方法
			List<ulong> keys = new List<ulong>(_DicBombs.Keys);
			foreach (ulong key in keys)
			{
				// A living bomb updates only once it has finished loading. A dead bomb is disposed
				// and removed in the same pass.
				if (_DicBombs[key].IsAlive)
				{
					if (_DicBombs[key].IsLoadFinised)
					{
						_DicBombs[key].Update();	
					}
				}
				else
				{
					_DicBombs[key].Dispose();
					_DicBombs.Remove(key);
				}
			}
		}

        if (_ListExplodes != null && _ListExplodes.Count != 0)
        {
            for (int i = 0; i < _ListExplodes.Count; i++)
            {
                if (_ListExplodes[i].IsAlive)
                {
                    if (_ListExplodes[i].IsLoadFinised)
                    {
                        _ListExplodes[i].Update();
                    }
                }
                else
                {
                    _ListExplodes[i].Dispose();
                    _ListExplodes.RemoveAt(i);
                    // Stepping back after RemoveAt makes the loop visit the element that shifted
                    // into slot i. Without it, that element would be skipped.
                    i--;
                }
            }
        }
	}


    /// <summary>
    /// Returns the nearest bomb that is within fRadius of the hero's circle and inside the forward
    /// angle, or null if there is none. Candidates are keyed by distance, so of two bombs at
    /// exactly equal distance only the first found is kept. Sorting the distances and taking the
    /// first picks the closest: distances 1.2 and 0.8 sort to [0.8, 1.2], which returns the 0.8
    /// bomb.
    /// </summary>
    public Bomb OnSelectBombInPush(float angle,float fRadius)
    {
        List<Bomb> _lstBomb = new List<Bomb>();
        Hero myFinghter = Singleton<SceneManager>.Instance.m_hero;
        foreach (Bomb bomb in _DicBombs.Values)
        {
            //判断内圈是否碰触
            if (MathInterface.Instance.IsInRangeCircle(myFinghter.m_circle, bomb.m_circle, fRadius) && MathInterface.Instance.IsInAngleForward(angle, myFinghter.Transform.forward, myFinghter.Transform.position, bomb.m_circle))
            {
                _lstBomb.Add(bomb);
            }
        }
        Dictionary<float, Bomb> _dicBomb = new Dictionary<float, Bomb>();
        List<float> _lstFloat = new List<float>();
        foreach (Bomb bomb in _lstBomb)
        {
            
            float distance = Vector3.Distance(myFinghter.m_circle.m_vec3Center, bomb.m_circle.m_vec3Center);
            if (!_dicBomb.ContainsKey(distance))
            {
                _dicBomb.Add(distance, bomb);
                _lstFloat.Add(distance);
            }
        }
        _lstFloat.Sort();
        if (_lstFloat.Count > 0 && _dicBomb.ContainsKey(_lstFloat[0]))
        {
            return _dicBomb[_lstFloat[0]];
        }
        return null;

    }
}
