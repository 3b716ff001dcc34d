/*
 * Base for match record rows. setObj passes the object to Itembase, then Bind creates a logic root
 * over it and finds the five labels by child name, which RecordRankItem.SetData later fills.
 */
using UnityEngine;

public class UI_RecordRankItem : Itembase
{
	public int m_index;
	public UILabel Label_name;
	public UILabel Label_ranking;
	public UILabel Label_kill;
	public UILabel Label_died;
	public UILabel Label_money;

	public override void setObj(GameObject obj)
	{
        base.setObj(obj);
		
		Bind();
	}

	public void Bind()
	{
		this._OPLogicBase = new OPLogicBase();
		this._OPLogicBase.SetPanelRoot(this._obj);
		this.Label_name = _OPLogicBase.GetGameObject("Label_name").GetComponent<UILabel>();
		this.Label_ranking = _OPLogicBase.GetGameObject("Label_ranking").GetComponent<UILabel>();
		this.Label_kill = _OPLogicBase.GetGameObject("Label_kill").GetComponent<UILabel>();
		this.Label_died = _OPLogicBase.GetGameObject("Label_died").GetComponent<UILabel>();
		this.Label_money = _OPLogicBase.GetGameObject("Label_money").GetComponent<UILabel>();
	}

	public void Setindex(int index)
	{
		this.m_index = index;
	}

}
