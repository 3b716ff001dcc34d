/*
 * A selectable role entry in the role-selection grid. SetData stores a RoleConfig, loads its icon
 * texture by Id and wires a click handler. The click asks the user model to set that Id as the
 * icon, then closes the selection panel. Destroy releases the cloned object.
 */
using UnityEngine;
using usercmd;

public class CarrerItem : RoleCarrerItem
{
    RoleConfig _roleCfg;
    public override void setObj(GameObject obj)
	{
        base.setObj(obj);
		this._OPLogicBase.m_gameObj.SetActive(true);
	}

	public void SetData(RoleConfig cfg)
	{
        _roleCfg = cfg;
        Texture_Ico.mainTexture = Resources.Load<Texture>(AssetPathUtil.GetTexturePath(_roleCfg.Id));
        UIEventListener.Get(this._OPLogicBase.m_gameObj).onClick = OnSelectCarrer;
	}

    void OnSelectCarrer(GameObject go)
    {
        Singleton<UserInfoModel>.Instance.ReqSetIcon(_roleCfg.Id);
        Singleton<UIManager>.Instance.CloseUI(UIPanelName.SelectCarrer);
    }

    public override void Destroy()
    {
        base.Destroy();

        _roleCfg = null;

        // The null checks make a second Destroy skip the object teardown, because the references
        // are cleared below.
        if (null != this._OPLogicBase && null != this._OPLogicBase.m_gameObj)
        {
			this._OPLogicBase.m_gameObj.transform.parent = null;

            GameObject.DestroyImmediate(this._OPLogicBase.m_gameObj);
            this._OPLogicBase.m_gameObj = null;
            this._OPLogicBase = null;
        }
    }
}
