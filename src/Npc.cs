/*
 * Models a grid-bound scene object with a pooled model. Init builds one from a config alone, and
 * SetInfo builds one from a server message and looks up its config. Both go through LoadModel,
 * which places the object on its cell and marks that cell unwalkable. Only objects created through
 * SetInfo carry a message, so only they can be blown up and report a nonzero Uid.
 */
using UnityEngine;

public class NpcInfo
{
    //主要是通讯参数的
    public usercmd.MsgSceneObj _msgObj;

    public NPCConfig _npcConfig;
}

public class Npc : UnitBase
{
    public NpcInfo _Info;

    public float m_fDeadEffectTime;

    public Npc()
        : base()
    {
    }

    public override void Init()
    {
        base.Init();
    }

    public void Init(NPCConfig data, int cellX, int cellZ)
    {
        m_cellX = cellX;
        m_cellZ = cellZ;
        _Info = new NpcInfo();
        _Info._npcConfig = data;
        LoadModel(data);
    }

    void LoadModel(NPCConfig cfg)
    {
        _resName = cfg.WearModelNamename;
        _resModel = Singleton<SceneResGamePoolMgr>.Instance.GetRes(_resName);
        if (_resModel != null)
        {
            _resModel.name = Singleton<SceneInterface>.Instance.GetIndex(m_cellX, m_cellZ).ToString();
            _resModel.transform.localScale = Vector3.one * cfg.Scale;
            _resModel.transform.localEulerAngles = Vector3.up * cfg.RotAngle;
        }
        // Set even if the pool returned no model, so the object still counts as loaded and still
        // blocks its cell.
        _isLoadFinised = true;
        _isAlive = true;
        if (this.Transform != null)
        {
            this.Transform.SetParent(_parent);
            this.Transform.position = Singleton<SceneInterface>.Instance.CellPosToVector3(m_cellX, m_cellZ);
        }
        // UnitBase.Dispose makes the cell walkable again.
        SetLimitedWalk();
    }

    public void SetInfo(usercmd.MsgSceneObj obj)
    {
        m_cellX = obj.cellx;
        m_cellZ = obj.cellz;
        _Info = new NpcInfo();
        _Info._msgObj = obj;
        _Info._npcConfig = ConfigManager.Instance.GetNPC((int)_Info._msgObj.templateid);
        LoadModel(_Info._npcConfig);
    }

    protected override void DestoryResModel()
    {
        if (_resModel != null)
        {
            // Returned to the pool under the same name used in LoadModel.
            Singleton<SceneResGamePoolMgr>.Instance.PushResByName(_resModel, _resName);
            _resModel = null;
            _resName = null;
        }
    }

    //能否被炸毁
    public override bool IsExplode()
    {
        return _Info._msgObj != null;
    }

    public override ulong Uid
    {
        get
        {
            if (_Info._msgObj == null)
                return 0;

            return _Info._msgObj.id;
        }
    }
}
