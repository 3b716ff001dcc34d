/*
 * Base class for the login panel that looks up its buttons, account input, server popup and server
 * label by name under the logic root. When m_gameobj is unset, it takes the logic root's object;
 * LoginPanel calls this Init before attaching its handlers.
 */
using UnityEngine;

public class Pop_LoginPanel : UIbase
{
    public GameObject Button_Land;
    public GameObject Button_account;
    public UIInput Input_account;
    public GameObject Button_Random;
    public GameObject Button_SelectServerPopupList;
    public UILabel Label_Server;

    public GameObject Button_UserInfo;

    public override void Init()
    {
        if (m_gameobj == null)
        {
            m_gameobj = this._OPLogicBase.m_gameObj;
        }
        this.Button_Land = _OPLogicBase.GetGameObject("Button_Land");
        this.Button_account = _OPLogicBase.GetGameObject("Button_account");
        this.Input_account = _OPLogicBase.GetGameObject("Input_account").GetComponent<UIInput>();
        this.Button_Random = _OPLogicBase.GetGameObject("Button_Random");
        this.Button_SelectServerPopupList = _OPLogicBase.GetGameObject("Button_SelectServerPopupList");
        this.Label_Server = _OPLogicBase.GetGameObject("Label_Server").GetComponent<UILabel>();

        this.Button_UserInfo = _OPLogicBase.GetGameObject("Button_UserInfo");
    }
}
