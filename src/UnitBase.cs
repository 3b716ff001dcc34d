/*
 * Base for objects tied to a grid cell. It owns one model whose Transform and Position are read
 * null-safely, tracks load and alive flags set by subclasses, and can mark its cell unwalkable.
 * Dispose releases the model through DestoryResModel, which subclasses override to return it to a
 * pool, undoes the walk mark and resets the cell to -1.
 */
using UnityEngine;
using System;
/// <summary>
/// 所有矩阵锁定的实物都在这里
/// </summary>
public class UnitBase:IDisposable
{
	//格子.X
	public int m_cellX;
	//格子.Z
	public int m_cellZ;
	
	protected GameObject _resModel;
	protected Animator	_anim;
	protected bool _isLoadFinised;
	protected bool _isAlive;
	//是否锁定不能走
	protected bool _isLimitedWalk;
	
	//移动方向
	public uint m_direction;

    protected Transform _parent;
	
	protected string _resName = string.Empty;

	public UnitBase()
	{ 
		_isLoadFinised = false;
	}
	public bool IsLoadFinised
	{
		get{return _isLoadFinised;}

	}

	public bool IsAlive
	{
		get { return _isAlive; }
	}
	public virtual ulong Uid
	{
		// Units with no server identity report 0.
		get { return 0; }
	}
	
	public virtual void Init()
	{
		
	}
	public virtual void Update()
	{
	}
	//能否被炸毁
	public virtual bool IsExplode()
	{
		return true;
	}
	
	
	public void SetLimitedWalk()
	{
	   Singleton<SceneInterface>.Instance.SetGridWalkable(m_cellX,m_cellZ,false);
		// The flag tells Dispose to restore walkability for the stored cell, so the cell fields
		// must still name the same cell then.
		_isLimitedWalk = true;
	}
	
	public Transform Transform
	{
		get
		{
			if (_resModel == null)
				return null;
			
			return _resModel.transform;
		}
	}
    public virtual Vector3 Position
    {
        get
        {
            // Without a model, reads give the origin and writes are ignored.
            if (_resModel == null)
                return Vector3.zero;

            return _resModel.transform.position;
        }
        set
        {
            if (_resModel == null)
                return;

            _resModel.transform.position = value;
        }
    }


    public Transform Parent
    {
        get
        {
            return _parent;
        }
        set
        {
            _parent = value;
        }
    }

	public virtual void Dispose()
	{
        this.DestoryResModel();
		if (_isLimitedWalk)
		{

			Singleton<SceneInterface>.Instance.SetGridWalkable(m_cellX, m_cellZ, true);
			_isLimitedWalk = false;
		}
		_isLoadFinised = false;
		// Reset only after walkability is restored, since that step needs the old cell.
		m_cellX = -1;
		m_cellZ = -1;
	}

	protected virtual void DestoryResModel()
	{
		if (_resModel != null)
		{
			GameObject.DestroyImmediate(_resModel);
			_resModel = null;
		}
	}
}
