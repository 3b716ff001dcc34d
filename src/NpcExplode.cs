/*
 * Shows a timed effect on a grid cell. Init takes a pooled model by name and records an absolute
 * real-time deadline, and Update clears the alive flag once that deadline passes. The model goes
 * back to the same pool under the same name.
 */
using UnityEngine;

public class NpcExplode : UnitBase
{
    float _fAliveTime;

    public NpcExplode() : base()
    {
    }

    public void Init(int cell_X, int cell_Z, float aliveTime, string name)
    {
        this.m_cellX = cell_X;
        this.m_cellZ = cell_Z;
        _resName = name;
        _resModel = Singleton<SceneResGamePoolMgr>.Instance.GetRes(_resName);
        if (_resModel != null)
        {
            ObjectUtil.SetParent(_resModel, _parent);
            this.Transform.position = Singleton<SceneInterface>.Instance.CellPosToVector3(this.m_cellX, this.m_cellZ);
        }


        // For example, an aliveTime of 1.5 at time 20.0 gives a deadline of 21.5.
        _fAliveTime = Time.realtimeSinceStartup + aliveTime;
        _isLoadFinised = true;
        _isAlive = true;
    }

    public override void Update()
    {
        base.Update();
        CheckAlive();
    }

    void CheckAlive()
    {
        if (_isAlive && Singleton<SceneInterface>.Instance.CheckTimeout(_fAliveTime))
        {
            _isAlive = false;
        }
    }

    protected override void DestoryResModel()
    {
        if (_resModel != null)
        {
            Singleton<SceneResGamePoolMgr>.Instance.PushResByName(_resModel, _resName);
            _resModel = null;
            _resName = null;
        }
    }
}
