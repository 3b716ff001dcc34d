/*
 * Builds the two-tab header of the profile window, with one tab for personal data and one for
 * match history, and keeps the selected tab drawn on top. The constructor finds both tab sprites
 * and their labels under the given transform and wires their clicks. A click on the tab that is
 * not already selected updates m_curTabType and calls ShowUI. ShowUI announces the change through
 * EventDispatcher and then restyles both tabs, so listeners can read m_curTabType to choose which
 * view to show.
 */
using UnityEngine;

public class UserInfoTable
{
    UISprite _userInfoTable;
    UISprite _mathLstTable;
    UILabel _userInfoLabel;
    UILabel _mathLstLabel;
    public UserInfoTabType m_curTabType;

    /// <summary>
    /// Expects children named Button_PersonalData and Button_GameRecord, each holding a UISprite, a
    /// UIButton and a labelled child; if one is missing, GetComponent is called on null and
    /// construction throws.
    /// </summary>
    public UserInfoTable(Transform trans)
    {
        _userInfoTable = trans.Find("Button_PersonalData").GetComponent<UISprite>();
        _mathLstTable = trans.Find("Button_GameRecord").GetComponent<UISprite>();
        _userInfoLabel = trans.Find("Button_PersonalData/PersonalData").GetComponent<UILabel>();
        _mathLstLabel = trans.Find("Button_GameRecord/GameRecord").GetComponent<UILabel>();
        UIEventListener.Get(_userInfoTable.gameObject).onClick = OnClickedUserInfoTable;
        UIEventListener.Get(_mathLstTable.gameObject).onClick = OnClickedMathTable;
        // Passing false lays out the starting tab without dispatching USER_TAB_CHANGE, so building
        // the table does not look like a user switching tabs.
        ShowUI(false);
    }

    /// <summary>
    /// Styles the selected tab as depth 3, height 78 and a y that is 3 units higher, and the other
    /// tab as depth 1, height 70. The selected label is wrapped in NGUI [u] tags to underline it
    /// and sits at y -5 instead of -2. normalSprite is set as well as spriteName so the UIButton
    /// does not restore the old sprite on hover or release.
    /// </summary>
    void ShowUI(bool dispathEvent = true)
    {
        if (dispathEvent)
        {
            UserDateEvent userEvent = new UserDateEvent(UserDateEvent.USER_TAB_CHANGE);
            EventDispatcher.Instance.DispatchEvent(userEvent);
        }
  
        if (m_curTabType == UserInfoTabType.PersonalData)
        {
            _userInfoTable.depth = 3;
            _userInfoTable.spriteName = "slide_04";
            _userInfoTable.height = 78;
            _userInfoTable.gameObject.transform.localPosition = new Vector3(-465f, 286f, 0f);
            _userInfoTable.gameObject.GetComponent<UIButton>().normalSprite = "slide_04";

            _mathLstTable.depth = 1;
            _mathLstTable.spriteName = "slide_03";
            _mathLstTable.height = 70;
            _mathLstTable.gameObject.transform.localPosition = new Vector3(-219f, 283f, 0f);
            _mathLstTable.gameObject.GetComponent<UIButton>().normalSprite = "slide_03";
            _mathLstTable.gameObject.GetComponent<UIButton>().normalSprite = "slide_03";
            _userInfoLabel.text = "[u]个人资料[/u]";
            _userInfoLabel.transform.localPosition = new Vector3(0f, -5f, 0f);
            _mathLstLabel.text = "比赛记录";
            _mathLstLabel.transform.localPosition = new Vector3(0f, -2f, 0f);
        }
        else
        {
            // Any tab type other than PersonalData takes this branch, which mirrors the one above
            // with the roles swapped.
            _userInfoTable.depth = 1;
            _userInfoTable.spriteName = "slide_03";
            _userInfoTable.height = 70;
            _userInfoTable.gameObject.transform.localPosition = new Vector3(-465f, 283f, 0f);
            _userInfoTable.gameObject.GetComponent<UIButton>().normalSprite = "slide_03";

            _mathLstTable.depth = 3;
            _mathLstTable.spriteName = "slide_04";
            _mathLstTable.height = 78;
            _mathLstTable.gameObject.transform.localPosition = new Vector3(-219f, 286f, 0f);
            _mathLstTable.gameObject.GetComponent<UIButton>().normalSprite = "slide_04";
            _userInfoLabel.text = "个人资料";
            _userInfoLabel.transform.localPosition = new Vector3(0f, -2f, 0f);
            _mathLstLabel.text = "[u]比赛记录[/u]";
            _mathLstLabel.transform.localPosition = new Vector3(0f, -5f, 0f);
        }
    }

    void OnClickedUserInfoTable(GameObject go)
    { 
        // Returning early on the current tab means a repeated click dispatches no event and does
        // no restyling.
        if (m_curTabType == UserInfoTabType.PersonalData)
        {
            return;
        }
        m_curTabType = UserInfoTabType.PersonalData;
        ShowUI();
    }

    void OnClickedMathTable(GameObject go)
    {
        if (m_curTabType == UserInfoTabType.MathRecord)
        {
            return;
        }
        m_curTabType = UserInfoTabType.MathRecord;
        ShowUI();
    }
}
