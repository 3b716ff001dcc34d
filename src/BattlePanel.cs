/*
 * Drives the in-battle HUD: a time label refreshed every second and a top-ten kill leaderboard.
 * Init gathers the ten slot markers, name labels and kill labels into parallel lists indexed by
 * slot, then wires the skill and promote buttons. ShowUI registers the leaderboard listener and
 * the one-second timer and draws both views at once; CloseUI removes them again. Rows come from
 * BattleDataModel.Instance.TopPlayers and are redrawn on each Refresh_TopPlayers event.
 */
using System.Collections.Generic;
using UnityEngine;
using usercmd;

// 战斗界面
public class BattlePanel : Pop_BattlePanel
{
    /// <summary>
    /// Id of the repeating timer; 0 means none has been added yet.
    /// </summary>
    uint _timerID;
    /// <summary>
    /// The first three slot markers are sprites and slots 4 to 10 are labels. All are stored as
    /// GameObjects so they can be toggled the same way.
    /// </summary>
    List<GameObject> _lstRankItem;             //Item-范围
    List<UILabel> _lstRankLabel;               //排行榜名称
    List<UILabel> _lstKillLabel;               //排行杀敌数
    private void InitSBList()
    {
        _lstRankItem = new List<GameObject>();
        _lstRankItem.Add(Sprite_FIrst_1.gameObject);
        _lstRankItem.Add(Sprite_FIrst_2.gameObject);
        _lstRankItem.Add(Sprite_FIrst_3.gameObject);
        _lstRankItem.Add(Label_FIrst_4.gameObject);
        _lstRankItem.Add(Label_FIrst_5.gameObject);
        _lstRankItem.Add(Label_FIrst_6.gameObject);
        _lstRankItem.Add(Label_FIrst_7.gameObject);
        _lstRankItem.Add(Label_FIrst_8.gameObject);
        _lstRankItem.Add(Label_FIrst_9.gameObject);
        _lstRankItem.Add(Label_FIrst_10.gameObject);

        _lstRankLabel = new List<UILabel>();
        _lstRankLabel.Add(Label_RankingList_1);
        _lstRankLabel.Add(Label_RankingList_2);
        _lstRankLabel.Add(Label_RankingList_3);
        _lstRankLabel.Add(Label_RankingList_4);
        _lstRankLabel.Add(Label_RankingList_5);
        _lstRankLabel.Add(Label_RankingList_6);
        _lstRankLabel.Add(Label_RankingList_7);
        _lstRankLabel.Add(Label_RankingList_8);
        _lstRankLabel.Add(Label_RankingList_9);
        _lstRankLabel.Add(Label_RankingList_10);

        _lstKillLabel = new List<UILabel>();
        // Kill labels are found by the generated names Label_KillCount_1 to Label_KillCount_10, so
        // list index i-1 lines up with the other two lists.
        for (int i = 1; i <= 10; i++ )
        {
            UILabel label = _OPLogicBase.GetGameObject("Label_KillCount_"+i.ToString()).GetComponent<UILabel>();
            _lstKillLabel.Add(label);
        }

    }

    public override void Init()
    {
        isFilm = true;
        base.Init();

        InitSBList();

        UIEventListener.Get(Button_Release).onClick = OnReleaseSkill;
        UIEventListener.Get(Button_Promote).onClick = OnPromote;
    } 

    private void AddEvent()
    {
        EventDispatcher.Instance.AddEventListener(BattleEvent.Refresh_TopPlayers, OnRefreshTopPlayers);
        // Deletes any earlier timer before adding a new one, so showing the panel twice does not
        // leave two timers writing the label.
        if(_timerID > 0)
        {
            TimerHeap.DelTimer(_timerID);
        }
        _timerID = TimerHeap.AddTimer(0, 1000, OnUpdateTime);
    }

    private void RemoveEvent()
    {
        EventDispatcher.Instance.RemoveEventListener(BattleEvent.Refresh_TopPlayers, OnRefreshTopPlayers);
        if(_timerID > 0)
        {
            TimerHeap.DelTimer(_timerID);
        }
    }

    private void OnUpdateTime()
    {
        Label_Time.text = QQMath.GetCountTime(BattleDataModel.Instance.GetLastTime());
    }

    //刷新排行榜
    private void RefreshTopPlayers()
    {
        List<MsgPlayer> lstTopPlayers = BattleDataModel.Instance.TopPlayers;

        string name = string.Empty;
        // Walks all ten slots. Slots with a player are shown and filled and the rest are hidden,
        // so a shorter list than last time leaves no stale rows.
        for (int i = 0; i < 10; i++)
        {
            if (i < lstTopPlayers.Count)
            {
                _lstRankItem[i].SetActive(true);
                _lstRankLabel[i].gameObject.SetActive(true);
                // Prefers the name of the live fighter in the scene and falls back to the name in
                // the ranking message when no fighter has that id.
                Fighter fighter = SceneManager.Instance.FindFighterByID(lstTopPlayers[i].id);
                if (null != fighter)
                {
                    name = fighter._Info._msgPlay.name;
                }
                else
                {
                    name = lstTopPlayers[i].name;
                }
                // The local player's own name is wrapped in [u]...[/u] markup so it shows
                // underlined.
                _lstRankLabel[i].text = (lstTopPlayers[i].id == LocalDataManager.ID) ? "[u]" + name + "[/u]" : name; 
                _lstKillLabel[i].text = lstTopPlayers[i].KillNum.ToString();
            }
            else
            {
                _lstRankItem[i].SetActive(false);
                _lstRankLabel[i].gameObject.SetActive(false);
            }
        }

        // Background height follows the player count: 4 players give 4 * 30 + 5 = 125. With no
        // players the background is hidden.
        if (lstTopPlayers.Count == 0)
        {
            Sprite_BackGround.gameObject.SetActive(false);
        }
        else
        {
            Sprite_BackGround.gameObject.SetActive(true);
            Sprite_BackGround.height = lstTopPlayers.Count * 30 + 5;
        }
    }
    private void OnRefreshTopPlayers(BaseEvent evt)
    {
        // Each leaderboard event also refreshes the time label, not only the timer tick.
        OnUpdateTime();
        RefreshTopPlayers();
    }
    public override void ShowUI(string uiName)
    {
        base.ShowUI(uiName);
        // Listener and timer are added on every show and removed in CloseUI, so these two
        // overrides must stay paired.
        AddEvent();

        OnUpdateTime();
        RefreshTopPlayers();
    }

    public override void CloseUI()
    {
        base.CloseUI();
        RemoveEvent();
    }

    private void OnReleaseSkill(GameObject go)
    {
        SceneManager.Instance.m_hero.ReqBomb();
    }

    private void OnPromote(GameObject go)
    {
    }
}
