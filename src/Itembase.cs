/*
 * Base for list row wrappers: setObj stores the GameObject and its transform. Subclasses override
 * the empty Refresh, Update and Destroy hooks.
 */
using UnityEngine;

// ITem item基类
public class Itembase
{
    protected internal GameObject _obj;
	protected internal Transform _trans;
    protected OPLogicBase _OPLogicBase;
	
	// Use this for initialization
	public virtual void setObj(GameObject obj)
	{
		_obj = obj;
		_trans = obj.transform;
    }
    
    public virtual void Refresh()
	{
		
	}

    public virtual void Update()
	{

	}
    
    public virtual void Destroy()
    {
       
    }
}
