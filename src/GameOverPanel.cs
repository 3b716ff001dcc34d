/*
 * Shows the end-of-match ranking and lets the player return to the login stage. ShowUI stops the
 * hero's behaviour tree data and builds one PlayerRankItem per player in BattleDataModel's
 * end-room message, cloning the row template into the grid. CloseUI destroys those rows.
 */
using System.Collections.Generic;
using UnityEngine;
using usercmd;

/// <summary>
/// 决斗结束界面
/// 
/// </summary>

public class GameOverPanel : Pop_GameOverPanel
{
    List<PlayerRankItem> _lstOtherRank;
    GameObject _uiRankItem;

    public override void ShowUI(string uiName)
    {
        base.ShowUI(uiName);
        InitData();
    }

    public override void CloseUI()
    {
        base.CloseUI();
        DisposeRankItem();
    }
    void DisposeRankItem()
    {
        // Rows are destroyed in reverse and the list is dropped, so the next ShowUI builds from
        // scratch.
        if (_lstOtherRank != null)  
        {
            for (int i = _lstOtherRank.Count - 1; i >= 0; i--)
            {
                _lstOtherRank[i].Destroy();
                _lstOtherRank[i] = null;
            }
            _lstOtherRank.Clear();
            _lstOtherRank = null;
        }
    }

    private void InitData()
    {
        SceneManager.Instance.m_hero.BHTreeData.Stop();
        UIEventListener.Get(Button_OneMore).onClick = OnPlayOneMore;
        MsgEndRoom msg = BattleDataModel.Instance.m_msgEndRoom;

        // With no end-room message or player list no rows are built, though the button is already
        // wired.
        if (msg == null || msg.players == null)
        {
            return;
        }
        _lstOtherRank = new List<PlayerRankItem>();

        
        for (int i = 0; i < msg.players.Count; i++ )
        {
            EndPlayer data = msg.players[i];
            if (null == data)
            {
                continue;
            }
            PlayerRankItem item = new PlayerRankItem();

            GameObject go = NGUITools.AddChild(Grid_RankList.gameObject, this.UI_RankItem);
            // Each row object is named after the player's rank.
            go.name = msg.players[i].Rank.ToString();
            item.setObj(go);
            item.SetData(msg.players[i]);
            _lstOtherRank.Add(item);
        }

        // Lays out the new children once all rows are added.
        Grid_RankList.Reposition();
    }

    private void OnPlayOneMore(UnityEngine.GameObject go)    
    {
        BattleDataModel.Instance.m_blIsEndRoom = false;
        UIManager.Instance.ShowUI(UIPanelName.Login);
        GameStageMachine.Instance.ChangeStage(GameStageMachine.StageType.Login);
    }


}
