/*
 * Models a grid-placed item built from a server message. SetInfo stores the cell and message,
 * looks up its config and takes a pooled model named by the config's Res field. That same Res name
 * is used to return the model to the pool.
 */
using UnityEngine;

public class PropInfo
{
	//主要是通讯参数的
	public usercmd.MsgSceneItem _msgObj;
	
	public PropConfig _propConfig;
}

public class Prop : UnitBase
{
	public PropInfo _Info;
	
	public float m_fDeadEffectTime;
	
	public Prop()
		: base()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public void SetInfo(usercmd.MsgSceneItem obj)
	{
		m_cellX = obj.cellx;
		m_cellZ = obj.cellz;
		_Info = new PropInfo();
		_Info._msgObj = obj;
		_Info._propConfig = ConfigManager.Instance.GetPropConfig((int)_Info._msgObj.templateid);
		// With no config the prop stays not loaded and not alive, and it has no model.
		if (_Info._propConfig == null)
		{
            Debug.LogWarning("-------------读取道具表配置错误---------------------" + _Info._msgObj.templateid);
			return;
		}
		_resModel = Singleton<ResGameObjectPoolMgr>.Instance.GetObjByName(_Info._propConfig.Res);
		if (_resModel != null)
		{
			this.Transform.localScale = Vector3.one;
			this.Transform.SetParent(_parent);
			this.Transform.position = Singleton<SceneInterface>.Instance.CellPosToVector3(m_cellX, m_cellZ);
		}
		_isLoadFinised = true;
		_isAlive = true;
	}

	public override bool IsExplode()
	{
		return _Info._msgObj != null ? true : false;
	}

	protected override void DestoryResModel()
	{
		if (_resModel != null)
		{
			Singleton<ResGameObjectPoolMgr>.Instance.PushObjByName(_Info._propConfig.Res, _resModel);
			_resModel = null;
		}
	}
}
