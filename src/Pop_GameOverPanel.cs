/*
 * Binds the game-over panel's button, rank grid and rank row template by child name, using the
 * logic object's root when m_gameobj is unset.
 */
using UnityEngine;

public class Pop_GameOverPanel : UIbase {

    public GameObject Button_OneMore;    
    public UIGrid Grid_RankList;    
    public GameObject UI_RankItem;    

    public override void Init()
    {
        if (null == m_gameobj)
        {
            m_gameobj = _OPLogicBase.m_gameObj;
        }

        Button_OneMore = _OPLogicBase.GetGameObject("Button_OneMore");
        Grid_RankList = _OPLogicBase.GetGameObject("Grid_RankList").GetComponent<UIGrid>();
        UI_RankItem = _OPLogicBase.GetGameObject("UI_RankItem");
    }

}
