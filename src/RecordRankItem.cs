/*
 * Shows one match record row. SetData keeps the MatchData and writes its nickname, rank, kill
 * count, money and death count into the labels bound by the base class's setObj. Destroy detaches
 * and destroys the row object.
 */
using UnityEngine;

public class RecordRankItem : UI_RecordRankItem
{
    usercmd.RetMatchList.MatchData _matchData;
	public override void setObj(GameObject obj)
	{
        base.setObj(obj);
		this._OPLogicBase.m_gameObj.SetActive(true);
	}

	public void SetData(usercmd.RetMatchList.MatchData value)
	{
        uint sex = Singleton<UserInfoModel>.Instance.m_retDetailInfo.Sex;
        _matchData = value;
        Label_name.text = _matchData.NickName;
        Label_ranking.text = _matchData.Rank.ToString();
        Label_kill.text = _matchData.KillNum.ToString();
        Label_money.text = _matchData.Money.ToString();
        Label_died.text = _matchData.DeadNum.ToString();
	}

    public override void Destroy()
    {
        base.Destroy();

        _matchData = null;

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
