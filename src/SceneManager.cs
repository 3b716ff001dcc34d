/*
 * Owns the live scene objects: the local hero, other players and props keyed by server id,
 * obstacles keyed by grid cell index, and the bomb manager. LoadSceneGridData drives loading. It
 * skips a map that is already current, builds the A* grid, places obstacles from UnDestroy grid
 * cells and then calls InitScene to create objects from BallCmdModel. Update ticks every object,
 * the bomb manager and the server-move manager each frame. Clear disposes everything and resets
 * shared state. Container transforms are created lazily on first access.
 */
using UnityEngine;
using System.Collections.Generic;
using usercmd;
using com.game;

public class SceneManager : Singleton<SceneManager>
{
    /// <summary>
    ///  主角,建议搜索hero,不遍历_playerDic
    /// </summary>
    public Hero m_hero;

    /// <summary>
    /// 场景挂载父级
    /// </summary>
    private Transform _ObjSceneParent;

    /// <summary>
    /// 场景挂载父级->NPC
    /// </summary>
    private Transform _ObjNpcParent;

    /// <summary>
    /// 场景挂载父级->主角
    /// </summary>
    private Transform _ObjHeroParent;

    /// <summary>
    /// 当前地图图ID
    /// </summary>
    private uint _currMapID;

    /// <summary>
    /// 角色缓存,Key= Server ID
    /// </summary>
    private Dictionary<ulong, Player> _playerDic;

    /// <summary>
    /// 道具,Key= Server ID
    /// </summary>
    private Dictionary<ulong, Prop> _propDic;

    /// <summary>
    /// 怪物、障碍(稀少,即使最大图,也不会超过10个)
    /// Key = Cell Index,根据sceneinterface里面GetIndex获得数据
    /// </summary>
    private Dictionary<int, Npc> _npcDic;

    /// <summary>
    /// 炸弹管理
    /// </summary>
    private BombMgr m_BombMgr;

    //存放游戏中删除的资源
    private Transform _scenePoolRes;

    /// <summary>
    /// 地图的网格数据
    /// </summary>
    private MapGridData _gridData;

    public SceneManager()
    {
        _npcDic = new Dictionary<int, Npc>();
        _playerDic = new Dictionary<ulong, Player>();
        _propDic = new Dictionary<ulong, Prop>();
        // The bomb manager singleton is cached so Update can tick it directly.
        m_BombMgr = Singleton<BombMgr>.Instance;
    }

    /// <summary>
    /// 场景容器名称
    /// </summary>
    static readonly string SceneParentName = "SceneParent";

    /// <summary>
    /// 障碍容器名称
    /// </summary>
    static readonly string NpcParentName = "Npc";

    /// <summary>
    /// 主角容器名称
    /// </summary>
    static readonly string HeroParentName = "Hero";

    /// <summary>
    /// 暂时写的放置炸弹数量
    /// </summary>
    static uint AddBombNum = 102;

    /// <summary>
    /// 场景容器
    /// （可以看做GameRoot的子集）
    /// </summary>
    public Transform SceneParent
    {
        get
        {
            if (_ObjSceneParent == null)
            {
                // Created on first access and reused until Clear drops the reference.
                GameObject go = new GameObject(SceneParentName);
                _ObjSceneParent = go.transform;

                GameObject gameOnly = Singleton<SceneInterface>.Instance.GetSceneOnly;
                if (gameOnly == null)
                {
                    //当PveMapController未开启时，gameroot为空，默认添加在该脚本上
                    _ObjSceneParent.parent = Object.FindObjectOfType<MainEntry>().gameObject.transform;
                }
                else
                {
                    _ObjSceneParent.parent = gameOnly.transform;
                }
            }
            return _ObjSceneParent;
        }
    }

    /// <summary>
    /// 游戏运行中,会销毁一些特效,所以先放到这里
    /// 加载场景时,需要清空
    /// </summary>
    public Transform ScenePoolResParent
    {
        get
        {
            // There is no fallback parent here, so the GameOnly object must exist on first access.
            if (_scenePoolRes == null)
            {
                GameObject temp = new GameObject("SceneResPool");
                _scenePoolRes = temp.transform;
                GameObject gameOnly = Singleton<SceneInterface>.Instance.GetSceneOnly;
                _scenePoolRes.parent = gameOnly.transform;
            }
            return _scenePoolRes;
        }
    }

    public Transform NpcParent
    {
        get
        {
            if (_ObjNpcParent == null)
            {
                // Created under SceneParent with zero local position and rotation, so obstacles
                // placed under it keep scene coordinates.
                _ObjNpcParent = new GameObject(NpcParentName).transform;
                _ObjNpcParent.parent = SceneParent;
                _ObjNpcParent.localPosition = Vector3.zero;
                _ObjNpcParent.localEulerAngles = Vector3.zero;
            }
            return _ObjNpcParent;
        }
    }

    /// <summary>
    /// 主角容器
    /// </summary>
    public Transform HeroParent
    {
        get 
        {
            if (_ObjHeroParent == null)
            {
                _ObjHeroParent = new GameObject(HeroParentName).transform;
                _ObjHeroParent.parent = SceneParent;
                _ObjHeroParent.localPosition = Vector3.zero;
                _ObjHeroParent.localEulerAngles = Vector3.zero;
            }
            return _ObjHeroParent;
        }
    }

    public Dictionary<int, Npc> NPCDic
    {
        get { return _npcDic; }
    }

    /// <summary>
    /// 透过 ID 查询与返回 Fighter
    /// </summary>

    public Fighter FindFighterByID(ulong id)
    {
        // The hero is checked first, then the other players. Returns null when neither matches.
        if (m_hero != null && m_hero.Uid == id)
        {
            return m_hero;
        }
        if (_playerDic != null && _playerDic.ContainsKey(id))
        {
            return _playerDic[id];
        }
        return null;
    }

    public void RoomEnd()
    {
        if (_playerDic != null && _playerDic.Count > 0)
        {
            foreach (var item in _playerDic.Values)
            {
                // Behaviour trees are stopped only on objects that have finished loading.
                if (item.IsLoadFinised)
                {
                    item.BHTreeData.Stop();
                }
            }
        }

        if (m_hero != null && m_hero.IsLoadFinised)
        {
            m_hero.BHTreeData.Stop();
        }
    }

    public void InitScene()
    {
        /** 把 object 创建到场景中 **/
        CreateHero(Singleton<BallCmdModel>.Instance.Self);//创建英雄
        // Players are created after the hero, so CreatePlayer can skip the hero's own id.
        CreatePlayers(Singleton<BallCmdModel>.Instance.m_ListPlayer);//创建小怪物
        CreateNpc(Singleton<BallCmdModel>.Instance.m_ListSceneObj);//创建障碍物
        CreateScenesItem(Singleton<BallCmdModel>.Instance.m_ListSceneItem);//创建道具
        Singleton<BombMgr>.Instance.CreateBomb(Singleton<BallCmdModel>.Instance.m_ListBomb);

        // Collision checking is set up only after all objects exist, and the loading screen closes
        // last.
        CollisionCheckMgr.Instance.Init();

        SoundManager.instance.PlayBack(SoundType.Bk);

        Singleton<LoadingMgr>.Instance.CloseLoading();
    }

    /// <summary>
    /// 创建本地英雄
    /// </summary>
    public void CreateHero(MsgPlayer netPlayer)
    {
        // Any previous hero is disposed first, so only one hero exists at a time.
        if (m_hero != null)
        {
            m_hero.Dispose();
            m_hero = null;
        }
        m_hero = new Hero();
        m_hero.Parent = HeroParent;
        m_hero.m_camParent = HeroParent;
        m_hero.SetInfo(netPlayer);
        // HeroParent is both the hero's parent and the camera's parent, so the camera moves with
        // the hero's container.
        Singleton<SceneInterface>.Instance.SetCameraParent(HeroParent);
    }

    public void CreateNpc(List<MsgSceneObj> npcs)
    {
        if (npcs == null || npcs.Count == 0)
        {
            return;
        }
        Npc _npc = null;

        foreach (MsgSceneObj msg in npcs)
        {
            // Obstacles are keyed by cell index, so a second object on an occupied cell is
            // ignored.
            int index = Singleton<SceneInterface>.Instance.GetIndex(msg.cellx, msg.cellz);
            if (_npcDic.ContainsKey(index))
            {
                continue;
            }

            _npc = new Npc();
            _npc.Parent = NpcParent;
            _npc.SetInfo(msg);
            _npcDic.Add(Singleton<SceneInterface>.Instance.GetIndex(msg.cellx, msg.cellz), _npc);
        }
    }

    public void CreateScenesItem(List<MsgSceneItem> props)
    {
        if (props == null || props.Count == 0)
        {
            return;
        }

        foreach (MsgSceneItem msg in props)
        {
            CreateProp(msg);
        }
    }

    public void RemoveProp(List<SItemDelInfo> items)
    {
        if (items == null || items.Count == 0)
        {
            return;
        }
        foreach (var item in items)
        {
            // Ids that are not in the dictionary are skipped.
            if (_propDic.Count != 0 && _propDic.ContainsKey(item.id))
            {
                _propDic[item.id].Dispose();
                _propDic.Remove(item.id);
            }
        }
    }

    public void CreateProp(MsgSceneItem msg)
    {
        if (msg == null)
        {
            return;
        }

        // Unlike bombs and obstacles, a duplicate prop id replaces the existing prop.
        if (_propDic.ContainsKey(msg.id))
        {
            _propDic[msg.id].Dispose();
            _propDic.Remove(msg.id);
        }

        Prop prop = new Prop();
        prop.Parent = SceneParent;
        prop.SetInfo(msg);
        _propDic.Add(msg.id, prop);
    }

    public void CreatePlayers(List<MsgPlayer> players)
    {
        if (players == null || players.Count == 0)
        {
            return;
        }

        foreach (MsgPlayer msg in players)
        {
            CreatePlayer(msg);
        }
    }

    public void CreatePlayer(MsgPlayer msg)
    {
        if (msg == null)
        {
            return;
        }
        // The hero is kept apart from _playerDic, so a player message with the hero's id is
        // ignored. A duplicate of any other id replaces the old player.
        if (m_hero != null && m_hero.Uid == msg.id)
        {
            return;
        }
        if (_playerDic.ContainsKey(msg.id))
        {
            _playerDic[msg.id].Dispose();
            _playerDic.Remove(msg.id);
        }

        Player player = new Player();
        player.Parent = SceneParent;
        player.SetInfo(msg);
        _playerDic.Add(msg.id, player);
    }

    //删除玩家
    public void RemovePlayer(ulong id)
    {
        if (_playerDic.Count != 0 && _playerDic.ContainsKey(id))
        {
            _playerDic[id].Dispose();
            _playerDic.Remove(id);
        }
    }

    public void Clear()
    {
        if (m_hero != null)
        {
            m_hero.Dispose();
            m_hero = null;
        }

        if (_npcDic != null)
        {
            foreach (var item in _npcDic.Values)
            {
                item.Dispose();
            }
            _npcDic.Clear();
        }
        if (_playerDic != null)
        {
            foreach (var item in _playerDic.Values)
            {
                item.Dispose();
            }
            _playerDic.Clear();
        }


        if (_propDic != null)
        {
            foreach (Prop prop in _propDic.Values)
            {
                prop.Dispose();
            }
            _propDic.Clear();
        }

        if (_npcDic != null)
        {
            _npcDic.Clear();
            _npcDic = null;
        }

        sInstance = null; //从根本上释放资源
        // Resetting the map id lets LoadSceneGridData load the same map again after a clear.
        _currMapID = 0;
        // These two container references are dropped so the next access creates new containers.
        _ObjSceneParent = null;
        _ObjNpcParent = null;

        // ClearAllSceneRes only empties the pool's lists and does not destroy the pooled objects.
        Singleton<SceneResGamePoolMgr>.Instance.ClearAllSceneRes();

        Singleton<BombMgr>.Instance.Clear();

        Singleton<BallCmdModel>.Instance.Clear();

        SoundManager.instance.PlayBack(SoundType.None);
    }

    public void InitSceneParent()
    {
        // Requires the GameOnly object to exist.
        SceneParent.parent = Singleton<SceneInterface>.Instance.GetSceneOnly.transform;
    }

    public void LoadSceneGridData(uint mapID)
    {
        // Asking for the current map again does nothing, and InitScene is not called a second
        // time.
        if (_currMapID == mapID)
        {
            return;
        }
        _currMapID = mapID;

        _gridData = Singleton<SceneGridCfgMgr>.Instance.GetSceneGridDataByMapID(mapID);

        InitSceneParent();

        // The A* data must exist before the loop below, because GetIndex looks up nodes in it.
        Singleton<SceneInterface>.Instance.InitAStarData(_gridData);

        //Xmls.MapCellConfig障碍
        int cellCount = _gridData.m_gridCellList.Count;
        for (int i = 0; i < cellCount; i++)
        {
            GridCellData cellData = _gridData.m_gridCellList[i];

            // Only UnDestroy cells with a valid NPC config become obstacles. They enter _npcDic
            // before InitScene adds the server obstacles, so a server object on the same cell is
            // skipped.
            if (cellData.m_cellType == GridCellData.GridCellType.UnDestroy)
            {
                NPCConfig cfg = NPCConfig.Get(cellData.m_cellObj);
                if (cfg == null)
                {
                    continue;
                }
                Npc npc = new Npc();
                npc.Parent = NpcParent;
                npc.Init(cfg, cellData.m_cellX, cellData.m_cellZ);
                _npcDic.Add(Singleton<SceneInterface>.Instance.GetIndex(cellData.m_cellX, cellData.m_cellZ), npc);
            }
        }

        InitScene();
    }

    public void Update()
    {
        // Per-frame order: hero, obstacles, players, props, then bombs and explosions, then server
        // movement.
        if (m_hero != null)
        {
            m_hero.Update();
        }

        if (_npcDic != null)
        {
            foreach (Npc npc in _npcDic.Values)
            {
                npc.Update();
            }
        }

        if (_playerDic != null)
        {
            foreach (Player player in _playerDic.Values)
            {
                player.Update();
            }
        }

        if (_propDic != null)
        {
            foreach (Prop prop in _propDic.Values)
            {
                prop.Update();
            }
        }

        m_BombMgr.Update();

        SrvMoveMgr.Instance.Update();
    }

    //销毁障碍
    public void KillNpc(int index)
    {
        // Keyed by cell index from SceneInterface.GetIndex. Unknown indices are ignored.
        if (_npcDic.ContainsKey(index))
        {
            _npcDic[index].Dispose();
            _npcDic.Remove(index);
        }
    
    }
   
}
