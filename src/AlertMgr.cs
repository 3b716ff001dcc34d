/*
 * Shows modal alerts using a small pool of reusable AlertPanel objects. ShowAlert takes a panel
 * from the pool or builds a new one, attaches its display object under UIManager and shows it.
 * PushAlertPanel detaches a panel and returns it to the pool. Two ready-made alerts are also here:
 * one sends the game back to the login screen, the other offers a download that can be forced.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlertMgr : Singleton<AlertMgr>
{
	private List<AlertPanel> _lstAlertPanelPool;
	public AlertMgr()
	{
		_lstAlertPanelPool = new List<AlertPanel>();
	}

	public void ShowAlert(string title,string content,AlertType alertType, AlertCallBack.CallBack onOkFunc = null, AlertCallBack.CallBack onCancelFunc = null,bool notCloseAlert = false)
	{
		AlertPanel alertPanel = GetPanel();
		Singleton<UIManager>.Instance.AddChild(alertPanel.DisplayObject);

		alertPanel.Show(title,content,alertType,onOkFunc,onCancelFunc,notCloseAlert);
	}

	public void PushAlertPanel(AlertPanel alert)
	{
		Singleton<UIManager>.Instance.RemoveChild(alert.DisplayObject, true);
		// Once four panels are waiting in the pool, any further returned panel is disposed instead
		// of kept.
		if(_lstAlertPanelPool.Count > 3)
		{
			alert.Dispose();
			alert = null;
			return;
		}
		
		_lstAlertPanelPool.Add(alert);
	}

	private AlertPanel GetPanel()
	{
		AlertPanel alertPanel;
		if(_lstAlertPanelPool.Count > 0)
		{
			// The oldest pooled panel is reused first; an empty pool builds a fresh panel.
			alertPanel = _lstAlertPanelPool[0];
			_lstAlertPanelPool.RemoveAt(0);
		}
		else
		{
			alertPanel = new AlertPanel();
		}
		return alertPanel;
	}


    public void ShowNetDisconnectAlert()
    {
        ShowAlert("断线提示", "服务器已断开链接，请重新登录", AlertType.OnlyOk, OnExitMatch);
    }
    void OnExitMatch()
    {
            Singleton<BattleDataModel>.Instance.m_blIsEndRoom = false;
            Singleton<UIManager>.Instance.CloseUI(UIPanelName.BattleUI);
            Singleton<UIManager>.Instance.ShowUI(UIPanelName.Login);
            Singleton<GameStageMachine>.Instance.ChangeStage(GameStageMachine.StageType.Login);
    }
    
    AlertCallBack.CallBack _downLoadOk;
    public void ShowDownLoadNewVersion(string content, AlertCallBack.CallBack downLoadCall, bool isForce)
    {
        _downLoadOk = downLoadCall;
        // A forced update shows only OK and passes notCloseAlert as true. The stored callback is
        // cleared only on cancel and stays set after OK.
        ShowAlert("版本更新", content, isForce ? AlertType.OnlyOk : AlertType.OkAndCancel, OnSureDownFunc, OnCancelDownFunc,isForce);
    }
    void OnSureDownFunc()
    {
        if (_downLoadOk != null)
        {
            _downLoadOk();
        }
    }
    void OnCancelDownFunc()
    {
        _downLoadOk = null;
    }
}
