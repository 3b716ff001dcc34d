/*
 * Registry and open-state tracker for panels. Each panel name in UIPanelName maps to one UIbase
 * instance created in the constructor. ShowUI first closes every open panel whose isFilm is false,
 * then shows the requested one and records it in the open list and the shown-flag map; CloseUI
 * reverses both. CheckPanelIsOpen reads the flag map, and AddChild places newly built panel
 * objects under the UI camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelName
{
    public static string Login = "Pop_LoginPanel";
    public static string GameOver = "Pop_GameOverPanel";
    public static string HeroDead = "Pop_HeroDeadPanel";
    public static string BattleUI = "Pop_BattlePanel";
    public static string UserInfo = "Pop_UserInfoPanel";
    public static string SelectCarrer = "Pop_SelectRolePanel";
    public static string Notice = "Pop_NoticePanel";
}
public class UIManager : Singleton<UIManager>
{
    private Transform _uiParent;

	public Dictionary<string, UIbase> m_uIbaseDic = new Dictionary<string, UIbase>();
    
    public List<UIbase> m_openUIbaseList = new List<UIbase>();

    public Dictionary<string, bool> m_dictShowPanelName = new Dictionary<string, bool>();

	public UIManager()
	{
		this.m_uIbaseDic.Add(UIPanelName.Login, new LoginPanel());
		this.m_uIbaseDic.Add(UIPanelName.GameOver, new GameOverPanel());
		this.m_uIbaseDic.Add(UIPanelName.HeroDead, new HeroDeadPanel());
		this.m_uIbaseDic.Add(UIPanelName.BattleUI, new BattlePanel());
		this.m_uIbaseDic.Add(UIPanelName.UserInfo, new UserCenterPanel());
        this.m_uIbaseDic.Add(UIPanelName.SelectCarrer, new SelectCarrerPanel());
        this.m_uIbaseDic.Add(UIPanelName.Notice, new NoticePanel());
	}

    Transform UIParent
    {
        get {
            // Looked up on first use as the Camera child of the object named UI Root, then cached.
            if (null == _uiParent)
            {
                GameObject gameMainObj = GameObject.Find("UI Root");
                _uiParent = (gameMainObj.transform.FindChild("Camera")).transform;
            }
            return _uiParent;
        }
    }

	public void ShowUI(string uibaseName)
	{
        // Unknown names are ignored, as in CloseUI.
        if (this.m_uIbaseDic.ContainsKey(uibaseName))
        {
            // The sweep runs before showing, so the panel being opened is shown afterwards even if
            // the sweep closed it. Panels with isFilm set stay open underneath, which lets the
            // role picker open over the user center.
            this.CloseFilmUI();
            this.m_uIbaseDic[uibaseName].ShowUI(uibaseName);
            this.m_openUIbaseList.Add(this.m_uIbaseDic[uibaseName]);
            if (m_dictShowPanelName.ContainsKey(uibaseName))
            {
                m_dictShowPanelName[uibaseName] = true;
            }
            else
            {
                m_dictShowPanelName.Add(uibaseName, true);
            }
        }
	}

    public void CloseUI(string uibaseName)
	{
        if (this.m_uIbaseDic.ContainsKey(uibaseName))
        {
            this.m_uIbaseDic[uibaseName].CloseUI();
            this.m_openUIbaseList.Remove(this.m_uIbaseDic[uibaseName]);
            if (m_dictShowPanelName.ContainsKey(uibaseName))
            {
                m_dictShowPanelName[uibaseName] = false;
            }
        }
    }

	//关闭已经打开的界面，并且这个界面需要关闭的
    public void CloseFilmUI()
    {
        if (null == this.m_openUIbaseList || this.m_openUIbaseList.Count <= 0)
        {
            return;
        }
        // Walks backwards so that removing the current entry does not shift the entries still to
        // be visited.
        for (int index = this.m_openUIbaseList.Count - 1; index >= 0; index--)
        {
            UIbase openUIbase = this.m_openUIbaseList[index];
            if (!openUIbase.isFilm)
            {
                 openUIbase.CloseUI();
                 this.m_openUIbaseList.Remove(openUIbase);
                 if (m_dictShowPanelName.ContainsKey(openUIbase.m_strUIName))
                 {
                     m_dictShowPanelName[openUIbase.m_strUIName] = false;
                 }
            }
        }
	}

    public bool CheckPanelIsOpen(string panelName)
    {
        if (m_dictShowPanelName.ContainsKey(panelName))
        {
            // Names never shown return false; closed panels keep an entry set to false.
            return m_dictShowPanelName[panelName];
        }
        return false;
    }

	public void AddChild(GameObject displayOjbect)
	{
        if (!displayOjbect.activeSelf)
        {
            displayOjbect.SetActive(true);
        }
        // Reparenting keeps the world transform, so local position and scale are reset afterwards
        // to place the panel at the camera's origin at unit scale.
        displayOjbect.transform.parent = UIParent;
        displayOjbect.transform.localPosition = Vector3.zero;
        displayOjbect.transform.localScale = Vector3.one;
	}

	//外部需要卸载UI的时候
	public void RemoveChild(GameObject displayObject, bool onlyHide = true)
	{
        // Hiding keeps the object for reuse; otherwise it is destroyed at once.
        if (onlyHide)
        {
            displayObject.SetActive(false);
        }
        else
        {
            GameObject.DestroyImmediate(displayObject);
        }
	}

}
