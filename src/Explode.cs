/*
 * Models a spreading blast cell. Init places a pooled blast model and records how many further
 * steps it may spread, and each Update checks two real-time deadlines. When the split deadline
 * passes, a centre blast tries all four neighbouring positions and an edge blast tries only its
 * own direction. Each attempt asks BombMgr to create the next Explode with a smaller remaining
 * count. When the delay time passes the unit marks itself dead, and its model goes back to the
 * pool instead of being destroyed.
 */
using UnityEngine;

public class Explode : UnitBase
{
    /// <summary>
    /// Remaining spread steps; a blast created with 0 never spreads further, because ChangeCell
    /// requires a count above 0.
    /// </summary>
    int m_nContinueNum;
    float m_fWaitTime;
    float m_fSplitTime;
    float m_fAliveTime;
    float m_fCurSplitTime;
    uint m_SpreadWay;
    /// <summary>
    /// One-shot latch, cleared after the first split so spreading happens at most once per Init.
    /// </summary>
    bool m_bIsContinue = true;

    BombConfig _bombConfig;
    string _explodeName;

    public Explode()
        : base()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="pos">当前爆炸所在世界位置</param>
    /// <param name="lastNum">爆炸剩余扩展次数</param>
    /// <param name="config">爆炸配置</param>
    /// <param name="splitTime">传播时间</param>
    /// <param name="way">传播方向</param>
    public void Init(Vector3 pos, int lastNum, BombConfig config, float splitTime, uint way)
    {
        _bombConfig = config;
        m_nContinueNum = lastNum;
        m_fAliveTime = _bombConfig.DelayTime;
        m_fCurSplitTime = splitTime;
        m_SpreadWay = way;
        // The centre direction picks the centre model and any other direction picks the edge
        // model; the same name is later used as the pool key.
        _explodeName = (way == (uint)DirectionStepLength.EN_Direction_Center) ? _bombConfig.ExplodeCenter : _bombConfig.ExplodeEdge;
        _resModel = Singleton<ResGameObjectPoolMgr>.Instance.GetObjByName(_explodeName);
        ObjectUtil.SetParent(_resModel, _parent);
        _resModel.transform.localScale = Vector3.one;
        // Height is fixed at 0.6 whatever y the caller passes.
        Transform.position = new Vector3(pos.x, 0.6f, pos.z);

        Transform.localEulerAngles = Singleton<SceneInterface>.Instance.MoveWayToVec3(way);

        // Both deadlines are stored as absolute realtimeSinceStartup values, which CheckTimeout is
        // later given.
        m_fWaitTime = Time.realtimeSinceStartup + _bombConfig.DelayTime;
        m_fSplitTime = Time.realtimeSinceStartup + splitTime;
        _isLoadFinised = true;
        m_bIsContinue = true;
        _isAlive = true;
    }


    /// <summary>
    /// pos is a Vector3 value, so shifting it here leaves the caller's position untouched; this
    /// lets CheckSplit pass the same Position for all four directions.
    /// </summary>
    void ChangeCell(Vector3 pos, uint way)
    {
        if (way == (uint)DirectionStepLength.EN_Direction_Left)
        {
            pos.x -= 1;
        }
        else if (way == (uint)DirectionStepLength.EN_Direction_RIght)
        {
            pos.z -= 1;
        }
        else if (way == (uint)DirectionStepLength.EN_Direction_Down)
        {
            pos.x += 1;
        }
        else if (way == (uint)DirectionStepLength.EN_Direction_UP)
        {
            pos.z += 1;
        }
        // Spreading stops at the map edge or when no steps remain; for example a blast with 2
        // remaining creates one with 1, which creates one with 0, which creates nothing.
        if (Singleton<SceneInterface>.Instance.CheckPosInMap(pos) && m_nContinueNum > 0)
        {
            int orgCellX = 0;
            int orgCellZ = 0;
            Singleton<SceneInterface>.Instance.GetCell(pos, ref orgCellX, ref orgCellZ);
            Npc afficeNpc = Singleton<SceneInterface>.Instance.GetNpc(orgCellX, orgCellZ);
            if (afficeNpc != null)
            {
                // An object that can be blown up receives a final blast with 0 remaining, so the
                // chain ends there; one that cannot be blown up stops the chain with no blast.
                if (afficeNpc.IsExplode())
                {
                    Singleton<BombMgr>.Instance.CreateExplode(pos, 0, _bombConfig, m_fCurSplitTime, way);
                }
            }
            else
            {   //扩张
                //计算出有npc cell的位置
                Vector3 airZeroPos = Singleton<SceneInterface>.Instance.CellPosToVector3(orgCellX, orgCellZ);
                // Positions are compared as integer hundredths, so offsets smaller than 0.01 count
                // as lying on the cell centre.
                int cellPosX = (int)(airZeroPos.x * 100);
                int cellPosZ = (int)(airZeroPos.z * 100);
                int posX = (int)(pos.x * 100);
                int posZ = (int)(pos.z * 100);

                int cellX = orgCellX;
                int cellZ = orgCellZ;

                // Picks the neighbouring cell on the side of the centre that pos lies toward, and
                // keeps the original index when CheckOutX or CheckOutZ rejects the neighbour; a
                // larger x selects cellX + 1 while a larger z selects cellZ - 1.
                if (cellPosX < posX)
                { cellX = (Singleton<SceneInterface>.Instance.CheckOutX(cellX + 1)) ? cellX + 1 : cellX; }
                else if (cellPosX > posX)
                {
                    cellX = (Singleton<SceneInterface>.Instance.CheckOutX(cellX - 1)) ? cellX - 1 : cellX;
                }

                if (cellPosZ < posZ)
                {
                    cellZ = (Singleton<SceneInterface>.Instance.CheckOutZ(cellZ - 1)) ? cellZ - 1 : cellZ;
                }
                else if (cellPosZ > posZ)
                {
                    cellZ = (Singleton<SceneInterface>.Instance.CheckOutZ(cellZ + 1)) ? cellZ + 1 : cellZ;
                }

                // The same cell means pos sits on the centre or the neighbour was rejected, so the
                // blast continues with one fewer step.
                if (cellZ == orgCellZ && cellX == orgCellX)
                { Singleton<BombMgr>.Instance.CreateExplode(pos, m_nContinueNum - 1, _bombConfig, m_fCurSplitTime, way); ; }
                else
                {
                    Npc npc = Singleton<SceneInterface>.Instance.GetNpc(cellX, cellZ);
                    if (npc != null)
                    {
                        if (npc.IsExplode())
                        {
                            Singleton<BombMgr>.Instance.CreateExplode(pos, 0, _bombConfig, m_fCurSplitTime, way);
                        }
                    }
                    else
                    {
                        Singleton<BombMgr>.Instance.CreateExplode(pos, m_nContinueNum - 1, _bombConfig, m_fCurSplitTime, way);
                    }
                }

            }
        }
    }

    void CheckSplit()
    {
        // Runs once after the split time, using the current Position as the origin for every
        // direction.
        if (m_bIsContinue && Singleton<SceneInterface>.Instance.CheckTimeout(m_fSplitTime))
        {
            if (m_SpreadWay == (uint)DirectionStepLength.EN_Direction_Center)
            {
                ChangeCell(Position, (uint)DirectionStepLength.EN_Direction_UP);
                ChangeCell(Position, (uint)DirectionStepLength.EN_Direction_Down);
                ChangeCell(Position, (uint)DirectionStepLength.EN_Direction_RIght);
                ChangeCell(Position, (uint)DirectionStepLength.EN_Direction_Left);
            }
            else
            {
                ChangeCell(Position, m_SpreadWay);
            }

            m_bIsContinue = false;
        }
    }


    void CheckTime()
    {
        // Only clears the alive flag; the model is handled separately by DestoryResModel.
        if (_isAlive && Singleton<SceneInterface>.Instance.CheckTimeout(m_fWaitTime))
        {
            _isAlive = false;
        }
    }

    public override void Update()
    {
        base.Update();
        CheckSplit();
        CheckTime();
    }

    protected override void DestoryResModel()
    {
        if (_resModel != null)
        {
            // Returns the model under the same name it was fetched with in Init, so the pool can
            // hand it out for the next blast.
            Singleton<ResGameObjectPoolMgr>.Instance.PushObjByName(_explodeName, _resModel);
            _resModel = null;
        }
    }
}
