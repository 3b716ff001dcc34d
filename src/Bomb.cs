/*
 * A bomb placed in the scene, built from a server MsgBomb message. SetInfo converts the server
 * position into scene units, finds the bomb's grid cell, loads bomb config 101 and borrows a model
 * from SceneResGamePoolMgr. DestoryResModel returns that model to the same pool under the same
 * name. Update keeps the collision circle centred on the model each frame.
 */
using UnityEngine;
using usercmd;

/// <summary>
/// 炸弹
/// </summary>
public class Bomb : UnitBase
{
	public enum BombState
	{
		Moving = 0,
		Idle = 1,
	}

	public Fighter _fighter;
	public BombInfo _Info;
	private float m_fWaitTime;              //移动中的等待时间

	public Vector3 m_vTargetPos = Vector3.zero;         //目标位置
	public BombState m_BombState = BombState.Idle;      //当前状态
    public Circle m_circle;//外圈

    public Bomb () { }

	public void SetInfo(MsgBomb bomb)
	{
        int bombcofignum = 101;

		// Server coordinates are in hundredths of a unit, so Realposx 350 becomes x 3.5. The
		// height is always 0.
		m_vTargetPos = new Vector3(bomb.Realposx / 100f,0.0f,bomb.Realposz / 100f);
		
		//获取坐标信息
		Singleton<SceneInterface>.Instance.GetCell(m_vTargetPos, ref m_cellX, ref m_cellZ);
		
		_Info = new BombInfo(); 
		_Info._msgBomb = bomb;
		_Info._bombConfig = ConfigManager.Instance.GetBombConfig(bombcofignum);
		
        if (_Info._bombConfig == null)
        {
            Debug.Log("-------------bomb获取配置错误------------------" + bombcofignum );
        }

		_resName = _Info._bombConfig.Model;

		_resModel = Singleton<SceneResGamePoolMgr>.Instance.GetRes(_resName);

		//模型
		if (_resModel != null)
		{
		    Transform.position = m_vTargetPos;
			Transform.SetParent(_parent);
		}

		SetLimitedWalk();

		_isLoadFinised = true;
		_isAlive = true;
		m_BombState = BombState.Idle;

        // Radius 0.5 is half of one grid cell, since GetCell treats a cell as one unit wide.
        // BombMgr.OnSelectBombInPush tests this circle against the hero's circle.
        m_circle = new Circle();
        m_circle.m_fRadius = 0.5f;
        m_circle.m_vec3Center = Transform.position;

        // Only the client of the bomb's owner plays the placement sound.
        if (Equals(bomb.ownerid, LocalDataManager.ID))
        {
            SoundManager.instance.PlayEffectSound(SoundType.Put);
        }
	}

	public override void Update()
	{
        if (Transform == null)//在销毁的时候也会执行update
        {
            return;
        }
        base.Update();
       
        if (m_circle != null)
        {
            m_circle.m_vec3Center = Transform.position;
        }
	}

	public override ulong Uid
	{
		// A bomb with no message set reports uid 0.
		get { return _Info == null || _Info._msgBomb == null ? 0 : _Info._msgBomb.id; }
	}

	protected override void DestoryResModel()
	{
		if (_resModel != null)
		{
			// The model and its name are cleared together, so a second call pushes nothing.
			Singleton<SceneResGamePoolMgr>.Instance.PushResByName(_resModel,_resName);
			_resModel = null;
			_resName = null;
		}
	}
}
