/*
 * User center panel that hosts two views over the same root object, personal data and match
 * records. Whenever USER_TAB_CHANGE fires, it shows whichever view the tab selects.
 */
using UnityEngine;

public class UserCenterPanel : Pop_UserInfoPanel
{
    private UserDataView _userDataView;
    private UserMatchView _userMathView;
    private GameObject Button_Return;

    private UserInfoTable _tab;
    public override void Init()
    {
        // Set before anything else, so the manager's sweep in ShowUI leaves this panel open when
        // the role picker opens from it.
        isFilm = true;
        
        base.Init();
        Button_Return = _OPLogicBase.GetGameObject("BG");
        _userDataView = new UserDataView();
        _userDataView.SetObject(this.m_gameobj);
        _userMathView = new UserMatchView();
        _userMathView.SetObject(this.m_gameobj);

        _tab = new UserInfoTable(GameObj_Common.transform);
        UIEventListener.Get(Button_Return).onClick = OnClose;

        EventDispatcher.Instance.AddEventListener(UserDateEvent.USER_TAB_CHANGE, OnTabChange);
        // Applies the initial tab right away instead of waiting for the first event.
        OnTabChange(null);
    }

    void OnTabChange(BaseEvent e)
    {
        if (_tab.m_curTabType == UserInfoTabType.PersonalData)
        {
            _userMathView.CloseUI();
            _userDataView.ShowUI(null);
        }
        else
        {
            _userDataView.CloseUI();
            _userMathView.ShowUI(null);
            Singleton<UIManager>.Instance.CloseUI(UIPanelName.SelectCarrer);
        }
    }

    void OnClose(GameObject go)
    {
        Singleton<UIManager>.Instance.CloseUI(UIPanelName.UserInfo);
        Singleton<UIManager>.Instance.CloseUI(UIPanelName.SelectCarrer);
    }
}
