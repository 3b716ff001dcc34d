/*
 * Shows the death summary from BattleDataModel's death message, with a remaining-time label
 * refreshed by a one-second timer. Its buttons request a revive or return to the login stage.
 */
using UnityEngine;
using usercmd;

/// <summary>
/// 玩家死亡界面
/// </summary>
public class HeroDeadPanel : Pop_HeroDeadPanel
{
    uint _timerID;

    #region override

    public override void ShowUI(string uiName)
    {
        base.ShowUI(uiName);
        DeathBox msg = BattleDataModel.Instance.m_msgDeath;
        // Colour tags style the message, and the killer's name is underlined.
        Label_KillMessage.text = "[a0bdff]你被[-][cbdef7][u]" + msg.killName + "[/u][-][a0bdff]炸死了!";
        Label_Survival.text = QQMath.GetCountTime(msg.LiveTime);
        Label_Died.text = msg.DeadNum.ToString();
        Label_kill.text = msg.KillNum.ToString();
        UIEventListener.Get(Button_PlayOn).onClick = OnPlayOnClicked;
        UIEventListener.Get(Button_Share).onClick = OnShareClicked;
        UIEventListener.Get(Button_Return).onClick = OnReturnLogin;

        // Any earlier timer is deleted first, so repeated shows keep a single timer.
        if (_timerID > 0)
        {
            TimerHeap.DelTimer(_timerID);
        }
        _timerID = TimerHeap.AddTimer(0, 1000, OnUpdateTime);
    }

    private void OnUpdateTime()
    {
        Label_Time.text = QQMath.GetCountTime(BattleDataModel.Instance.GetLastTime());
    }

    public override void CloseUI()
    {
        base.CloseUI(); 
        if (_timerID > 0)
        {
            TimerHeap.DelTimer(_timerID);
        }
    }

    #endregion
    private void OnPlayOnClicked(GameObject go)
    {
        NetworkUpdater.instance.ReqPlayerReLife();
        // Closes this panel right after sending the revive request, without waiting for a reply.
        UIManager.Instance.CloseUI(UIPanelName.HeroDead);
    }

    private void OnShareClicked(GameObject go)
    {
    }

    private void OnReturnLogin(GameObject go)
    {
        // Acts only during the Battle stage; in any other stage the click does nothing.
        if (GameStageMachine.Instance.m_curStageType == GameStageMachine.StageType.Battle)
        {
            UIManager.Instance.CloseUI(UIPanelName.BattleUI);
            UIManager.Instance.ShowUI(UIPanelName.Login);
            GameStageMachine.Instance.ChangeStage(GameStageMachine.StageType.Login);
        }
    }
}
