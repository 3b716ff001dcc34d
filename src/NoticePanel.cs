/*
 * Displays the notice chosen by NoticeDataMgr.m_curStep: step 1 is the first notice and step 2 the
 * regular one. Closing at step 1 when a regular notice is waiting advances to step 2 and reopens
 * the panel, so both appear in turn.
 */
using Random = UnityEngine.Random;
using UnityEngine;
using System;

public class NoticePanel : Pop_NoticePanel {
    private UILabel _nameLabel;

    public override void Init()
    {
        base.Init();
        _nameLabel = _OPLogicBase.GetGameObject("NoticeTitle").GetComponent<UILabel>();
        UIEventListener.Get(this.Button_Land).onClick = OnClickClosed;
    }

    public override void ShowUI(string uiName)
    {
        base.ShowUI(uiName);
        // Any other step leaves both labels as they were.
        switch(Singleton<NoticeDataMgr>.Instance.m_curStep)
        {
            case 1:
                _nameLabel.text = "游戏通知";
                this.Label_NoticeContent.text = Singleton<NoticeDataMgr>.Instance.FirstNoticText;
                break;
            case 2:
                _nameLabel.text = "游戏公告";
                this.Label_NoticeContent.text = Singleton<NoticeDataMgr>.Instance.NoticText;
                break;
        }
    }

    private void OnClickClosed(GameObject go)
    {
        Singleton<UIManager>.Instance.CloseUI(UIPanelName.Notice);
        if(Singleton<NoticeDataMgr>.Instance.m_curStep ==1 && Singleton<NoticeDataMgr>.Instance.NoticText.Length>0)
        {
            Singleton<NoticeDataMgr>.Instance.m_curStep ++;
            Singleton<UIManager>.Instance.ShowUI(UIPanelName.Notice);
        }
    }
}
