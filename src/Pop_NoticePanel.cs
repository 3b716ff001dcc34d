/*
 * Base class for the notice panel that finds the content label and close button by name, taking
 * m_gameobj from the logic root when it is unset.
 */
using UnityEngine;

public class Pop_NoticePanel : UIbase
{
    public UILabel Label_NoticeContent;
    public GameObject Button_Land;

    public override void Init()
    {
        if (m_gameobj == null)
        {
            m_gameobj = this._OPLogicBase.m_gameObj;
        }
        this.Label_NoticeContent = _OPLogicBase.GetGameObject("Label_NoticeContent").GetComponent<UILabel>();
        this.Button_Land = _OPLogicBase.GetGameObject("Button_Land");
    }
}
