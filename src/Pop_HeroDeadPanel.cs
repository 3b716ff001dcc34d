/*
 * Binds the death panel's labels and buttons by child name for HeroDeadPanel, which fills them on
 * each show.
 */
using UnityEngine;

public class Pop_HeroDeadPanel : UIbase {

	public UILabel Label_KillMessage;	
	public UILabel Label_Time;	
	public UILabel Label_kill;	
	public UILabel Label_Died;	
	public UILabel Label_Survival;	
	public GameObject Button_PlayOn;	
	public GameObject Button_Share;
    public GameObject Button_Return;
    

    public override void Init()
    {
        // An already assigned m_gameobj is kept; the logic object's root is used only when it is
        // null.
        if (null == m_gameobj)
        {
            m_gameobj = _OPLogicBase.m_gameObj;
        }

        Label_KillMessage = _OPLogicBase.GetGameObject("Label_KillMessage").GetComponent<UILabel>();
		Label_Time = _OPLogicBase.GetGameObject("Label_Time").GetComponent<UILabel>();
		Label_kill = _OPLogicBase.GetGameObject("Label_kill").GetComponent<UILabel>();
		Label_Died = _OPLogicBase.GetGameObject("Label_Died").GetComponent<UILabel>();
		Label_Survival = _OPLogicBase.GetGameObject("Label_Survival").GetComponent<UILabel>();
		Button_PlayOn = _OPLogicBase.GetGameObject("Button_PlayOn");
        Button_Share = _OPLogicBase.GetGameObject("Button_Share");
        Button_Return = _OPLogicBase.GetGameObject("Button_Return");
    }
}
