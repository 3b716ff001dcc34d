/*
 * Scene-level helpers around the map grid. They convert between world positions, grid cells and
 * node indices, and wrap the A* graph built from MapGridData. InitAStarData must run before the
 * cell and node queries, which read _gridData and _astar; SceneManager.LoadSceneGridData calls it
 * when a map loads. Grid rows run toward negative Z, so row numbers count down from m_startZ.
 * Obstacles are also looked up here by cell or id, and KillNpc removes a destroyed obstacle from
 * the effects, the collider set and the scene dictionary together.
 */
using UnityEngine;
using System.Collections;
using com.game.module.map;
using System.Collections.Generic;

public class SceneInterface : Singleton<SceneInterface>
{
    private MapGridData _gridData;
    private AStarUtils _astar;

    public SceneInterface() { }

    /// <summary>
    /// Name of the scene root object that GetSceneOnly finds by GameObject.Find on every access.
    /// </summary>
    static string GameDirectory = "GameOnly";

    public GameObject GetSceneOnly
    {
        get
        {
            return GameObject.Find(GameDirectory);
        }
    }

    /// <summary>
    /// 方向转成角度值
    /// </summary>
    /// <param name="way"> 0 -> 上, 1 -> 左, 2 -> 右, 4 -> 下 </param>
    /// <returns></returns>
    public float MoveWayToAngle(uint way)
    {
        // Right maps to 90 degrees, Down to 180 and Left to -90. Any other value, including up and
        // centre, gives 0.
        if (way == (uint)DirectionStepLength.EN_Direction_RIght)
        {
            return 90.0f;
        }
        if(way == (uint)DirectionStepLength.EN_Direction_Down)
        {
            return 180.0f;
        }
        if(way == (uint)DirectionStepLength.EN_Direction_Left)
        {
            return -90.0f;
        }
        return 0.0f;
    }

    public Vector3 MoveWayToVec3(uint way)
    {
        // Builds Euler angles with only a Y rotation, for example Down gives (0, 180, 0).
        return Vector3.up *MoveWayToAngle(way);
    }

    //设置相机父节点
    public void SetCameraParent(Transform parent)
    {
        if (Camera.main != null && parent != null)
        {
            Camera.main.transform.parent = parent;
        }
    }

    //是否处于加载战斗过程中
    public bool IsLoadBattleStep
    {
        get 
        {
            // True only in the Battle stage while that stage has not finished loading.
            if (GameStageMachine.StageType.Battle == Singleton<GameStageMachine>.Instance.m_curStageType 
                && !Singleton<GameStageMachine>.Instance.m_battleStage.m_LoadFinished
                )
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Init场景A星地图节点信息
    /// </summary>
    /// <param name="gridData"></param>
    public void InitAStarData(MapGridData gridData)
    {
        _gridData = gridData;
        // An existing graph is disposed before a new one replaces it.
        if (_astar != null)
        {
            _astar.Dispose();
            _astar = null;
        }
        _astar = new AStarUtils(gridData, false);
    }

    /// <summary>
    /// 当前网格坐标,转换成场景中的空间坐标
    /// </summary>
    /// <param name="cellX">网格坐标</param>
    /// <param name="cellZ">网格坐标</param>
    /// <returns></returns>
    public Vector3 CellPosToVector3(int cellX, int cellZ)
    {
        // X grows with the column while Z shrinks with the row. With m_startX 10 and m_startZ 20,
        // cell (3, 4) maps to (13, 0, 16).
        int posX = _gridData.m_startX + cellX;
        int posZ = _gridData.m_startZ - cellZ;
        return new Vector3(posX, 0, posZ);
    }

    /// <summary>
    /// 检查当前空间坐标是否在场景中
    /// 单位：厘米
    /// </summary>
    public bool CheckPosInMap(Vector3 pos)
    {
        // The comparison is done in whole centimetres, and each edge gets 50 cm of slack, half a
        // cell. With m_startX 0 and 10 columns, x from -0.5 to 9.5 counts as inside.
        int posX = (int)(pos.x * 100);   //单位：厘米
        int posZ = (int)(pos.z * 100);

        int startX = _gridData.m_startX * 100;
        int startZ = _gridData.m_startZ * 100;
        // The last column sits at m_startX + m_cols - 1. The last row sits at m_startZ - m_rows +
        // 1, because rows run toward negative Z.
        int endX = (_gridData.m_startX + _gridData.m_cols - 1) * 100;
        int endZ = (_gridData.m_startZ - _gridData.m_rows + 1) * 100;

        bool isOutX = posX < (startX - 50) || posX > (endX + 50);
        bool isOutZ = posZ > (startZ + 50) || posZ < (endZ - 50);//Z轴方向的图格数倒序

        return !(isOutX || isOutZ);
    }

    public bool CheckOutX(int x)
    {
        // The range is checked against the A* graph size, not against _gridData.
        return x >= 0 && x < _astar.numCols;
    }

    public bool CheckOutZ(int z)
    {
        return z >= 0 && z < _astar.numRows;
    }

    public bool CheckTimeout(float curTime)
    {
        // Callers pass a deadline in real time since startup, not a duration.
        return Time.realtimeSinceStartup >= curTime;
    }
    /// <summary>
    /// 设置网格节点的可行走状态
    /// </summary>
    public bool SetGridWalkable(int x, int z, bool walkable)
    {
        // Returns false and changes nothing when the graph is missing or the cell has no node.
        AStarNode node = GetAStarNode(x, z);
        if (node != null)
        {
            node.walkable = walkable;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获得节点的ID
    /// </summary>
    /// <returns>节点ID</returns>
    /// <param name="x">网格坐标x</param>
    /// <param name="z">网格坐标z</param>
    public int GetIndex(int x, int z)
    {
        AStarNode node = GetAStarNode(x, z);
        if (node == null)
        {
            // -1 marks a cell that has no node.
            return -1;
        }
        return node.m_intGridIndex;
    }

    public int GetIndex(Vector3 pos)
    {
        int cellX = 0;
        int cellZ = 0;

        // Out-of-range positions are clamped by GetCell before the lookup.
        GetCell(pos, ref cellX, ref cellZ);

        return GetIndex(cellX, cellZ);
    }

    //透过一格坐标，取得一格节点
    public AStarNode GetAStarNode(int x, int z)
    {
        if (_astar == null)
        {
            Debug.LogWarning("场景A星数据没有生成...");
            return null;
        }
        // Null is returned both when the graph has not been built and when GetNode has no node for
        // the cell.
        AStarNode node = _astar.GetNode(x, z);
        if (node == null)
        {
            return null;
        }
        return node;
    }

    public List<int> GetNearNodes(int x,int z)
    {
        AStarNode node = GetAStarNode(x,z);

        if (node == null)
        {
            return null;
        }
        // Returns null, not an empty list, when the cell has no node or no neighbours. Each
        // neighbour is converted to its grid index through nodeX and nodeY.
        IList<AStarNode> nodes = Astar.GetAdjacentNodes(node);

        if (nodes == null || nodes.Count == 0)
        {
            return null;
        }
        List<int> res = new List<int>();
        foreach (AStarNode n in nodes)
        {
            res.Add(GetIndex(n.nodeX,n.nodeY));
        }
        return res;
    }

    //透过一格坐标，取得路障
    public Npc GetNpc(int x, int z)
    {
        // Linear scan over all obstacles; the first match on the cell wins.
        if (Singleton<SceneManager>.Instance.NPCDic != null && Singleton<SceneManager>.Instance.NPCDic.Count != 0)
        {
            foreach (var item in Singleton<SceneManager>.Instance.NPCDic.Values)
            {
                if (item.m_cellX == x && item.m_cellZ == z)
                {
                    return item;
                }
            }
        }
        return null;
    }

    //透过一个空间的位置向量，取得一个坐标
    public void GetCell(Vector3 pos ,ref int cellx , ref int celly)
    {
        // The 0.5 offset picks the cell whose centre is nearest: with m_startX 10, x 12.6 gives
        // (int)(12.6 - 9.5) = 3. Results are clamped to 0..m_cols and 0..m_rows, where the upper
        // bound is one past the last index.
        cellx = (int)(pos.x - (_gridData.m_startX - 0.5f));
        cellx = Mathf.Max(0, cellx);
        cellx = Mathf.Min(cellx, _gridData.m_cols);
        // Z is mirrored: with m_startZ 20, z 16.2 gives (int)(20.5 - 16.2) = 4.
        celly = (int)(_gridData.m_startZ + 0.5f - pos.z);
        celly = Mathf.Max(0, celly);
        celly = Mathf.Min(celly, _gridData.m_rows);
    }

    public Npc GetNpc(ulong id)
    {
        if (Singleton<SceneManager>.Instance.NPCDic != null && Singleton<SceneManager>.Instance.NPCDic.Count != 0)
        {
            foreach (var item in Singleton<SceneManager>.Instance.NPCDic.Values)
            {
                // Entries whose _msgObj is null are skipped.
                if (item._Info._msgObj != null && item._Info._msgObj.id == id)
                {
                    return item;
                }
            }
        }
        return null;
    }

    public void KillNpc(uint id)
    {
        // The uint id widens to the ulong overload of GetNpc.
        Npc npc = GetNpc(id);
        if (npc == null)
        {
            Debug.Log("----------------------客服端无此物件----------------" + id);
        }
        else
        {
            // Removal happens only for a valid cell index, and the order matters. The effect is
            // created first because CreateNpcExplode reads the obstacle's cell and config. After
            // that, the collider entry is deleted and SceneManager.KillNpc disposes the obstacle.
            int index = GetAStarNode(npc.m_cellX, npc.m_cellZ).m_intGridIndex;
            if (index != -1)
            {
                Singleton<BombMgr>.Instance.CreateNpcExplode(npc);
                Singleton<ColliderUnit>.Instance.Delete(index);
                Singleton<SceneManager>.Instance.KillNpc(index);
            }
        }

    }

    //A星
    public AStarUtils Astar
    {
        get
        {
            return _astar;
        }
    }
    
    public MapGridData GridData
    {
        get
        {
            return _gridData;
        }
    } 
}
