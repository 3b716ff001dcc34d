/*
 * Stand-in for the game server's room (TCP 8701). The room is made at the first login after the
 * last end, on the shipped map (the lowest-numbered Assets/StreamingAssets/xml/unit/<id>.xml, read
 * by MapGridData) with a crate on every destroyable cell, and ends Program.RoomSeconds later or on
 * "end". Positions are in centimetres (cell centre = (startX + x, startZ - z) * 100) as the client
 * converts them. Each tick (20 a second) moves the players, explodes the bombs that are due, hands
 * out props and sends the tick's messages: a message alone as itself, several as one FrameMsgList;
 * walking moves go as one PlayerMoveCmd, or one MsgScene when several players walk; stops as a MsgScene.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using usercmd;

public class RoomPlayer
{
    public Conn Conn;
    public Account Account;
    public MsgPlayer Info;
    /// <summary>The requested direction, times 100 (0, 0 = stand).</summary>
    public int DirX, DirZ;
    public bool Moving;
    public int Range = 2;
    public int MaxBombs = 1;
    public uint Deaths, Crates;
    public long LifeStart;
}

public class Room
{
    const int TickMs = 50;
    const int BombTemplate = 101;  // the BombConfig row the client always uses (Bomb.cs)

    class RoomBomb { public MsgBomb Info; public int Range; public RoomPlayer Owner; public long Due; }
    class RoomItem { public MsgSceneItem Info; public long Due; }
    class Out { public int Id; public object Msg; public RoomPlayer To; }

    static Room _room;
    static ulong _lastGuestId = 1000000000;

    MapGridData _map;
    bool[,] _fixed;
    readonly Dictionary<int, MsgSceneObj> _crates = new Dictionary<int, MsgSceneObj>();
    readonly Dictionary<int, RoomBomb> _bombs = new Dictionary<int, RoomBomb>();
    readonly Dictionary<int, RoomItem> _items = new Dictionary<int, RoomItem>();
    readonly List<RoomPlayer> _players = new List<RoomPlayer>();
    readonly List<Out> _out = new List<Out>();
    readonly List<KeyValuePair<long, Action>> _later = new List<KeyValuePair<long, Action>>();
    readonly Stopwatch _clock = Stopwatch.StartNew();
    readonly long _endMs = Program.RoomSeconds * 1000L;
    long _bombDelayMs;
    List<int> _propIds;
    long _tick;
    uint _lastBombId, _lastItemId, _cratesBroken;

    long Now { get { return _clock.ElapsedMilliseconds; } }

    public static void Start()
    {
        Conn.Listen(8701, OnMsg, OnClose);
        new Thread(() =>
        {
            Stopwatch sw = Stopwatch.StartNew();
            long next = 0;
            while (true)
            {
                next += TickMs;
                long wait = next - sw.ElapsedMilliseconds;
                if (wait > 0) Thread.Sleep((int)wait);
                lock (Program.Gate)
                {
                    if (_room != null) _room.Tick();
                }
            }
        }) { IsBackground = true }.Start();
    }

    public static void EndNow()
    {
        if (_room == null)
        {
            Program.Log("no room");
            return;
        }
        _room.Flush();
        _room.End();
    }

    static void OnMsg(Conn c, int id, byte[] body)
    {
        if (id == (int)MsgType.Login)
        {
            try
            {
                if (_room == null) _room = new Room();
            }
            catch (Exception e)
            {
                Program.Log("cannot open a room: " + e.Message);
                c.Close();
                return;
            }
            _room.Join(c, Conn.Read<MsgLogin>(body));
            return;
        }
        RoomPlayer p = _room == null ? null : _room._players.Find(x => x.Conn == c);
        if (p == null) return;
        switch ((MsgType)id)
        {
            case MsgType.Move:
                MsgMove move = Conn.Read<MsgMove>(body);
                if (p.Info.BDead) break;
                p.DirX = move.X;
                p.DirZ = move.Z;
                break;
            case MsgType.BombAdd:
                MsgBombAdd bomb = Conn.Read<MsgBombAdd>(body);
                _room.AddBomb(p, bomb.Realposx, bomb.Realposz);
                break;
            case MsgType.ReLife:
                _room.ReLife(p);
                break;
        }
    }

    static void OnClose(Conn c)
    {
        RoomPlayer p = _room == null ? null : _room._players.Find(x => x.Conn == c);
        if (p != null) _room.Leave(p, "left");
    }

    Room()
    {
        string dir = Program.AssetPath("StreamingAssets/xml/unit");
        uint mapId = uint.MaxValue;
        foreach (string f in Directory.GetFiles(dir, "*.xml"))
        {
            uint n;
            if (uint.TryParse(Path.GetFileNameWithoutExtension(f), out n) && n < mapId) mapId = n;
        }
        if (mapId == uint.MaxValue) throw new FileNotFoundException("no map <id>.xml in " + dir);
        _map = new MapGridData();
        _map.m_mapID = mapId;
        _map.ParseXml((XmlElement)LoadXml(Path.Combine(dir, mapId + ".xml"), "terrain"));
        _fixed = new bool[_map.m_cols, _map.m_rows];
        uint objId = 0;
        foreach (GridCellData cell in _map.m_gridCellList)
        {
            if (cell.m_cellType == GridCellData.GridCellType.UnDestroy)
            {
                _fixed[cell.m_cellX, cell.m_cellZ] = true;
            }
            else if (cell.m_cellType == GridCellData.GridCellType.CanDestroy)
            {
                _crates[Key(cell.m_cellX, cell.m_cellZ)] = new MsgSceneObj { id = ++objId, templateid = (uint)cell.m_cellObj, cellx = cell.m_cellX, cellz = cell.m_cellZ };
            }
        }
        BombConfig.Parse(LoadXml(Program.AssetPath("StreamingAssets/xml/config/BombConfig.xml"), "Config"));
        _bombDelayMs = (long)(BombConfig.Get(BombTemplate).DelayTime * 1000);
        NPCConfig.Parse(LoadXml(Program.AssetPath("StreamingAssets/xml/config/NPCConfig.xml"), "Config"));
        PropConfig.Parse(LoadXml(Program.AssetPath("StreamingAssets/xml/config/PropConfig.xml"), "Config"));
        _propIds = new List<int>(PropConfig.Get().Keys);
        _propIds.Sort();
        Program.Log("room opened on map " + mapId + " (" + _map.m_cols + "x" + _map.m_rows + ", " + _crates.Count + " crates), ends in " + Program.RoomSeconds + " s");
    }

    static XmlNode LoadXml(string file, string root)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        return doc.SelectSingleNode(root);
    }

    #region cells
    int Key(int x, int z) { return z * _map.m_cols + x; }
    int PosX(int x) { return (_map.m_startX + x) * 100; }
    int PosZ(int z) { return (_map.m_startZ - z) * 100; }
    int CellX(int posx) { return (int)Math.Floor(posx / 100.0 - _map.m_startX + 0.5); }
    int CellZ(int posz) { return (int)Math.Floor(_map.m_startZ + 0.5 - posz / 100.0); }
    bool InMap(int x, int z) { return x >= 0 && z >= 0 && x < _map.m_cols && z < _map.m_rows; }
    /// <summary>Outside the map, a fixed obstacle or a crate.</summary>
    bool Solid(int x, int z) { return !InMap(x, z) || _fixed[x, z] || _crates.ContainsKey(Key(x, z)); }

    /// <summary>The free cell (no obstacle, crate, bomb, prop or living player) farthest from the other living players.</summary>
    void PlaceAtFreeCell(RoomPlayer p)
    {
        int best = -1, bestX = 0, bestZ = 0;
        for (int z = 0; z < _map.m_rows; z++)
        {
            for (int x = 0; x < _map.m_cols; x++)
            {
                if (Solid(x, z) || _bombs.ContainsKey(Key(x, z)) || _items.ContainsKey(Key(x, z))) continue;
                int d = int.MaxValue;
                foreach (RoomPlayer o in _players)
                {
                    if (o != p && !o.Info.BDead)
                        d = Math.Min(d, Math.Abs(CellX(o.Info.Realposx) - x) + Math.Abs(CellZ(o.Info.Realposz) - z));
                }
                if (d > best && d > 0)
                {
                    best = d;
                    bestX = x;
                    bestZ = z;
                }
            }
        }
        p.Info.Realposx = PosX(bestX);
        p.Info.Realposz = PosZ(bestZ);
    }
    #endregion

    void Join(Conn c, MsgLogin login)
    {
        ulong id;
        Account acc = ulong.TryParse(login.key, out id) ? Http.Find(id) : null;
        if (acc == null) id = ++_lastGuestId;
        RoomPlayer old = _players.Find(x => x.Info.id == id);
        if (old != null)
        {
            Leave(old, "replaced by a new login");
            if (old.Conn != c) old.Conn.Close();
        }
        if (acc != null && acc.Icon == 0) acc.Icon = login.carrer;
        // 101: the client's own default role (UserDataView, LoginPanel)
        uint carrer = login.carrer > 0 ? login.carrer : acc != null && acc.Icon > 0 ? acc.Icon : 101;
        string name = string.IsNullOrEmpty(login.name) ? (acc != null ? acc.Name : "player" + id) : login.name;
        RoomPlayer p = new RoomPlayer { Conn = c, Account = acc, LifeStart = Now };
        p.Info = new MsgPlayer { id = id, name = name, Speed = 300, Carrer = carrer };
        PlaceAtFreeCell(p);
        c.Id = id;
        c.Name = name;

        MsgLoginResult result = new MsgLoginResult { ok = true, Self = p.Info, MapId = _map.m_mapID };
        foreach (RoomPlayer o in _players) result.Others.Add(o.Info);
        foreach (RoomBomb b in _bombs.Values) result.Bombs.Add(b.Info);
        result.Objs.AddRange(_crates.Values);
        foreach (RoomItem i in _items.Values) result.Sitems.Add(i.Info);
        c.Send((int)MsgType.Login, result);
        foreach (RoomPlayer o in _players) o.Conn.Send((int)MsgType.AddPlayer, p.Info);
        _players.Add(p);
        Program.Log("login " + id + " \"" + name + "\"" + (acc != null ? " (account " + acc.Name + ")" : " (no account)") + " carrer " + carrer
            + " joins at cell " + CellX(p.Info.Realposx) + "," + CellZ(p.Info.Realposz) + ", " + _players.Count + " in room");
        SendTop();
    }

    void Leave(RoomPlayer p, string why)
    {
        _players.Remove(p);
        foreach (RoomPlayer o in _players) o.Conn.Send((int)MsgType.RemovePlayer, new MsgRemovePlayer { Id = p.Info.id });
        Program.Log("player " + p.Info.id + " \"" + p.Info.name + "\" " + why + ", " + _players.Count + " in room");
    }

    void Emit(MsgType id, object msg, RoomPlayer to = null)
    {
        _out.Add(new Out { Id = (int)id, Msg = msg, To = to });
    }

    /// <summary>Sends each player its messages of this tick: one alone as itself, several as one FrameMsgList.</summary>
    void Flush()
    {
        foreach (RoomPlayer p in _players.ToArray())
        {
            List<Out> mine = _out.FindAll(o => o.To == null || o.To == p);
            if (mine.Count == 1)
            {
                p.Conn.Send(mine[0].Id, mine[0].Msg);
            }
            else if (mine.Count > 1)
            {
                FrameMsgSync sync = new FrameMsgSync();
                foreach (Out o in mine) sync.List.Add(new FrameMsg { cmd = (uint)o.Id, Data = Conn.Body(o.Msg) });
                p.Conn.Send((int)MsgType.FrameMsgList, sync);
            }
        }
        _out.Clear();
    }

    void Tick()
    {
        _tick++;
        foreach (KeyValuePair<long, Action> l in _later.FindAll(l => l.Key <= _tick))
        {
            _later.Remove(l);
            l.Value();
        }
        MoveAll();
        foreach (RoomBomb b in new List<RoomBomb>(_bombs.Values))
        {
            if (b.Due <= Now && _bombs.ContainsValue(b)) Explode(b);
        }
        TakeItems();
        Flush();
        if (_tick % (1000 / TickMs) == 0) SendTop();
        if (Now >= _endMs) End();
    }

    #region moves
    void MoveAll()
    {
        List<PlayerMove> walks = new List<PlayerMove>();
        MsgScene stops = new MsgScene();
        foreach (RoomPlayer p in _players)
        {
            if (p.Info.BDead) continue;
            int x = p.Info.Realposx, z = p.Info.Realposz;
            if (p.DirX != 0 || p.DirZ != 0)
            {
                double len = Math.Sqrt((double)p.DirX * p.DirX + (double)p.DirZ * p.DirZ);
                double step = p.Info.Speed * TickMs / 1000.0;
                Step(p, (int)Math.Round(step * p.DirX / len), 0, p.DirZ == 0);
                Step(p, 0, (int)Math.Round(step * p.DirZ / len), p.DirX == 0);
            }
            bool moved = x != p.Info.Realposx || z != p.Info.Realposz;
            if (moved)
                walks.Add(new PlayerMove { Id = p.Info.id, nextposx = p.Info.Realposx, nextposz = p.Info.Realposz });
            else if (p.Moving)
                stops.Moves.Add(new PlayerMove { Id = p.Info.id, nextposx = x, nextposz = z, isStop = true });
            p.Moving = moved;
        }
        if (walks.Count == 1)
        {
            Emit(MsgType.PlayerMoveCmd, walks[0]);
        }
        else if (walks.Count > 1)
        {
            MsgScene scene = new MsgScene();
            scene.Moves.AddRange(walks);
            Emit(MsgType.Scene, scene);
        }
        if (stops.Moves.Count > 0) Emit(MsgType.Scene, stops);
    }

    /// <summary>
    /// Moves along one axis; the leading edge (49 cm ahead of the centre) may not enter an obstacle,
    /// a crate, the map's edge or a bomb other than the one under the player, so a blocked player
    /// stops at its cell centre. Moving straight also pulls the player into the middle of its lane.
    /// </summary>
    void Step(RoomPlayer p, int dx, int dz, bool lane)
    {
        if (dx == 0 && dz == 0) return;
        int x = p.Info.Realposx, z = p.Info.Realposz;
        int cx = CellX(x), cz = CellZ(z);
        if (lane && dx != 0) z += Math.Max(-Math.Abs(dx), Math.Min(Math.Abs(dx), PosZ(cz) - z));
        if (lane && dz != 0) x += Math.Max(-Math.Abs(dz), Math.Min(Math.Abs(dz), PosX(cx) - x));
        int nx = x + dx, nz = z + dz;
        int lx = CellX(nx + Math.Sign(dx) * 49), lz = CellZ(nz + Math.Sign(dz) * 49);
        bool blocked = Solid(lx, lz) || (_bombs.ContainsKey(Key(lx, lz)) && (lx != cx || lz != cz));
        if (blocked)
        {
            if (dx > 0) nx = Math.Max(x, Math.Min(nx, PosX(cx)));
            if (dx < 0) nx = Math.Min(x, Math.Max(nx, PosX(cx)));
            if (dz > 0) nz = Math.Max(z, Math.Min(nz, PosZ(cz)));
            if (dz < 0) nz = Math.Min(z, Math.Max(nz, PosZ(cz)));
        }
        p.Info.Realposx = nx;
        p.Info.Realposz = nz;
    }
    #endregion

    #region bombs, crates, props, deaths
    void AddBomb(RoomPlayer p, int posx, int posz)
    {
        if (p.Info.BDead) return;
        int x = CellX(posx), z = CellZ(posz);
        int px = CellX(p.Info.Realposx), pz = CellZ(p.Info.Realposz);
        if (Math.Abs(x - px) > 1 || Math.Abs(z - pz) > 1)
        {
            x = px;
            z = pz;
        }
        if (Solid(x, z) || _bombs.ContainsKey(Key(x, z))) return;
        int own = 0;
        foreach (RoomBomb o in _bombs.Values) if (o.Owner == p) own++;
        if (own >= p.MaxBombs) return;
        RoomBomb b = new RoomBomb { Owner = p, Range = p.Range, Due = Now + _bombDelayMs };
        b.Info = new MsgBomb { id = ++_lastBombId, templateid = BombTemplate, Realposx = PosX(x), Realposz = PosZ(z), ownerid = p.Info.id };
        _bombs[Key(x, z)] = b;
        MsgBombList list = new MsgBombList();
        list.Bombs.Add(b.Info);
        Emit(MsgType.BombAdd, list);
        Program.Log("bomb " + b.Info.id + " by " + p.Info.id + " at cell " + x + "," + z + ", range " + b.Range + ", explodes in " + _bombDelayMs + " ms");
    }

    /// <summary>
    /// The cross reaches Range cells each way, stopped before fixed obstacles and the edge, and at
    /// (taking) a crate; bombs in it explode too, players in it die. A crate's KillObj (and its prop)
    /// goes out once the client's explosion, spreading a cell per 0.05 s, has passed it.
    /// </summary>
    void Explode(RoomBomb b)
    {
        int bx = CellX(b.Info.Realposx), bz = CellZ(b.Info.Realposz);
        _bombs.Remove(Key(bx, bz));
        Emit(MsgType.BombExp, new MsgBombExp { Id = b.Info.id, radius = (uint)b.Range });
        List<int> cells = new List<int> { Key(bx, bz) };
        List<MsgSceneObj> crates = new List<MsgSceneObj>();
        int[] dirs = { 1, 0, -1, 0, 0, 1, 0, -1 };
        for (int d = 0; d < 8; d += 2)
        {
            for (int i = 1; i <= b.Range; i++)
            {
                int x = bx + dirs[d] * i, z = bz + dirs[d + 1] * i;
                if (!InMap(x, z) || _fixed[x, z]) break;
                cells.Add(Key(x, z));
                MsgSceneObj crate;
                if (_crates.TryGetValue(Key(x, z), out crate))
                {
                    _crates.Remove(Key(x, z));
                    crates.Add(crate);
                    break;
                }
            }
        }
        Program.Log("bomb " + b.Info.id + " explodes, " + cells.Count + " cells, " + crates.Count + " crates");
        b.Owner.Crates += (uint)crates.Count;
        foreach (MsgSceneObj crate in crates)
        {
            MsgSceneObj killed = crate;
            _later.Add(new KeyValuePair<long, Action>(_tick + b.Range + 2, () => KillCrate(killed)));
        }
        foreach (RoomPlayer p in _players)
        {
            if (!p.Info.BDead && cells.Contains(Key(CellX(p.Info.Realposx), CellZ(p.Info.Realposz)))) Kill(p, b.Owner);
        }
        foreach (int cell in cells)
        {
            RoomBomb other;
            if (_bombs.TryGetValue(cell, out other)) Explode(other);
        }
    }

    /// <summary>Every other crate broken in the room (the 1st, 3rd, ...) whose NPCConfig row has Drop leaves a prop, taking PropConfig's rows in turn.</summary>
    void KillCrate(MsgSceneObj crate)
    {
        Emit(MsgType.KillObj, new MsgKillObj { Id = crate.id });
        NPCConfig npc = NPCConfig.Get((int)crate.templateid);
        if (npc == null || npc.Drop == 0 || _cratesBroken++ % 2 != 0 || _propIds.Count == 0) return;
        int key = Key(crate.cellx, crate.cellz);
        if (_items.ContainsKey(key) || _bombs.ContainsKey(key)) return;
        PropConfig cfg = PropConfig.Get(_propIds[(int)(_lastItemId % _propIds.Count)]);
        RoomItem item = new RoomItem { Due = cfg.AliveTime > 0 ? Now + (long)(cfg.AliveTime * 1000) : long.MaxValue };
        item.Info = new MsgSceneItem { id = ++_lastItemId, templateid = (uint)cfg.Id, cellx = crate.cellx, cellz = crate.cellz };
        _items[key] = item;
        MsgSceneItemList list = new MsgSceneItemList();
        list.Items.Add(item.Info);
        Emit(MsgType.SceneItemAdd, list);
        Program.Log("prop " + item.Info.id + " (" + cfg.Id + " " + cfg.Name + ") at cell " + crate.cellx + "," + crate.cellz);
    }

    /// <summary>A living player on a prop's cell takes it: Effect bomb_num allows one more bomb at a time, bomb_range adds a cell of range (each up to 8). Props past their AliveTime vanish.</summary>
    void TakeItems()
    {
        MsgSceneItemDel del = new MsgSceneItemDel();
        foreach (KeyValuePair<int, RoomItem> kv in new List<KeyValuePair<int, RoomItem>>(_items))
        {
            RoomItem item = kv.Value;
            RoomPlayer taker = _players.Find(p => !p.Info.BDead && Key(CellX(p.Info.Realposx), CellZ(p.Info.Realposz)) == kv.Key);
            if (taker == null && item.Due > Now) continue;
            _items.Remove(kv.Key);
            del.Items.Add(new SItemDelInfo { id = item.Info.id });
            if (taker == null)
            {
                Program.Log("prop " + item.Info.id + " expired");
                continue;
            }
            PropConfig cfg = PropConfig.Get((int)item.Info.templateid);
            if (cfg.Effect == "bomb_num") taker.MaxBombs = Math.Min(taker.MaxBombs + 1, 8);
            if (cfg.Effect == "bomb_range") taker.Range = Math.Min(taker.Range + 1, 8);
            Program.Log("prop " + item.Info.id + " taken by " + taker.Info.id + ": bombs " + taker.MaxBombs + ", range " + taker.Range);
        }
        if (del.Items.Count > 0) Emit(MsgType.SceneItemRemove, del);
    }

    void Kill(RoomPlayer p, RoomPlayer killer)
    {
        p.Info.BDead = true;
        p.DirX = p.DirZ = 0;
        p.Moving = false;
        p.Deaths++;
        if (killer != p) killer.Info.KillNum++;
        Emit(MsgType.DeathBoxCmd, new DeathBox { Id = p.Info.id, killName = killer.Info.name, LiveTime = (uint)((Now - p.LifeStart) / 1000), DeadNum = p.Deaths, KillNum = p.Info.KillNum }, p);
        Emit(MsgType.Death, new MsgDeath { Id = p.Info.id });
        Program.Log("death of " + p.Info.id + " \"" + p.Info.name + "\" by " + killer.Info.id + " \"" + killer.Info.name + "\"");
    }

    void ReLife(RoomPlayer p)
    {
        if (!p.Info.BDead) return;
        p.Info.BDead = false;
        p.LifeStart = Now;
        PlaceAtFreeCell(p);
        Emit(MsgType.ReLife, new MsgRelife { Id = p.Info.id, Realposx = p.Info.Realposx, Realposz = p.Info.Realposz });
        Program.Log("relife of " + p.Info.id + " at cell " + CellX(p.Info.Realposx) + "," + CellZ(p.Info.Realposz));
    }
    #endregion

    /// <summary>MsgTop: the ten best by kills and the seconds left.</summary>
    void SendTop()
    {
        List<RoomPlayer> ranked = Ranked();
        MsgTop top = new MsgTop { EndTime = (uint)Math.Max(0, (_endMs - Now + 999) / 1000) };
        for (int i = 0; i < ranked.Count && i < 10; i++) top.players.Add(ranked[i].Info);
        foreach (RoomPlayer p in _players) p.Conn.Send((int)MsgType.Top, top);
    }

    /// <summary>By kills, then fewer deaths, then who came first.</summary>
    List<RoomPlayer> Ranked()
    {
        List<RoomPlayer> ranked = new List<RoomPlayer>(_players);
        ranked.Sort((a, b) => a.Info.KillNum != b.Info.KillNum ? b.Info.KillNum.CompareTo(a.Info.KillNum)
            : a.Deaths != b.Deaths ? a.Deaths.CompareTo(b.Deaths) : _players.IndexOf(a).CompareTo(_players.IndexOf(b)));
        return ranked;
    }

    /// <summary>Money: 10 a kill and 1 a crate. The result goes to the player's account for detail info and match list.</summary>
    void End()
    {
        MsgEndRoom end = new MsgEndRoom();
        List<RoomPlayer> ranked = Ranked();
        for (int i = 0; i < ranked.Count; i++)
        {
            RoomPlayer p = ranked[i];
            EndPlayer r = new EndPlayer { Id = p.Info.id, Name = p.Info.name, Rank = (uint)(i + 1), KillNum = p.Info.KillNum, DeadNum = p.Deaths, Money = p.Info.KillNum * 10 + p.Crates };
            if (p.Account != null)
            {
                r.Location = p.Account.Location;
                p.Account.Results.Insert(0, r);
            }
            end.players.Add(r);
            Program.Log("end: rank " + r.Rank + " " + r.Id + " \"" + r.Name + "\" kills " + r.KillNum + " deaths " + r.DeadNum + " money " + r.Money);
        }
        foreach (RoomPlayer p in _players) p.Conn.Send((int)MsgType.EndRoom, end);
        Program.Log("room ended with " + _players.Count + " players; the next login opens a new room");
        _room = null;
    }
}
