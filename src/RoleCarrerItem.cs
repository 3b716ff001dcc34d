/*
 * Base for role entries: setObj hands the object to Itembase, then Bind builds a fresh logic root
 * on it and finds Texture_Ico.
 */
using UnityEngine;

public class RoleCarrerItem : Itembase
{
	public int m_index;
    public UITexture Texture_Ico;

	public override void setObj(GameObject obj)
	{
        base.setObj(obj);
		
		Bind();
	}

	public void Bind()
	{
		this._OPLogicBase = new OPLogicBase();
		this._OPLogicBase.SetPanelRoot(this._obj);
        Texture_Ico = _OPLogicBase.GetGameObject("Texture_Ico").GetComponent<UITexture>();
	}

	public void Setindex(int index)
	{
		this.m_index = index;
	}
}
