/*
 * Shows the match-history list of the profile window on top of the Pop_UserInfoPanel base.
 * SetObject binds the view to its GameObject, builds it and hides both sub-views. ShowUI
 * subscribes to USER_MATH_LIST_CHANGE and asks UserInfoModel for the list. Each change event then
 * rebuilds one RecordRankItem row per entry. CloseUI hides the view and removes the subscription,
 * so calls to ShowUI and CloseUI should come in pairs.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserMatchView : Pop_UserInfoPanel
{
    private List<RecordRankItem> _lstRecordRankItem;
    public UserMatchView()
    {
        
    }

    /// <summary>
    /// Reuses an existing _OPLogicBase and only points it at the new GameObject. Init must run
    /// before the GameObj_ fields are used.
    /// </summary>
    public void SetObject(GameObject go)
    {
        m_gameobj = go;
        if (_OPLogicBase == null)
        {
            _OPLogicBase = new OPLogicBase();
        }
        _OPLogicBase.m_gameObj = m_gameobj;
        Init();
        GameObj_MatchRankView.SetActive(false);
        GameObj_UserInfoView.SetActive(false);
    }

    public override void ShowUI(string uiName)
    {
        GameObj_MatchRankView.SetActive(true);
        EventDispatcher.Instance.AddEventListener(UserDateEvent.USER_MATH_LIST_CHANGE, OnMathChange);
        Singleton<UserInfoModel>.Instance.ReqUserMathList(false);
    }

    void OnMathChange(BaseEvent evt)
    {
        // Old rows are removed before the null check, so a null or empty reply leaves the grid
        // empty instead of showing the previous list.
        ClearAllRankItem();
        usercmd.RetMatchList matchLst = Singleton<UserInfoModel>.Instance.m_matchList;
        if (matchLst == null || matchLst.Datas == null)
        {
            return;
        }
        _lstRecordRankItem = new List<RecordRankItem>();
        for (int i = 0; i < matchLst.Datas.Count; i++)
        {
            RecordRankItem rankItem = new RecordRankItem();
            GameObject go = NGUITools.AddChild(Grid_RankList.gameObject, this.UI_RecordRankItem);
            rankItem.setObj(go);
            rankItem.SetData(matchLst.Datas[i]);
            _lstRecordRankItem.Add(rankItem);
        }
        // The grid is repositioned once, after every row has been added, instead of once for each
        // row.
        Grid_RankList.Reposition();
      
     
    }
    /// <summary>
    /// Destroys the rows from the last one to the first and then drops the list, so a later rebuild
    /// always starts from a new list.
    /// </summary>
    void ClearAllRankItem()
    {
        if (_lstRecordRankItem != null)
        {
            for (int i = _lstRecordRankItem.Count - 1; i >= 0; i--)
            {
                _lstRecordRankItem[i].Destroy();
                _lstRecordRankItem[i] = null;
            }
            _lstRecordRankItem.Clear();
            _lstRecordRankItem = null;
        }
    }
    public override void CloseUI()
    {
        GameObj_MatchRankView.SetActive(false);
        EventDispatcher.Instance.RemoveEventListener(UserDateEvent.USER_MATH_LIST_CHANGE, OnMathChange);
    }
}
