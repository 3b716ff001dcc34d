/*
 * Widget binding for the user-info panel. Init looks up each named child under the logic root and
 * keeps either the GameObject or its UILabel, UISprite, UITexture or UIGrid component in public
 * fields. Subclasses in this document call Init and then read these fields, so Init must run
 * before any of them is used.
 */
using UnityEngine;

public class Pop_UserInfoPanel : UIbase
{
	public GameObject GameObj_Common;
	public GameObject Button_GameRecord;
	public GameObject Button_PersonalData;
	public GameObject GameObj_UserInfoView;
    public UITexture Texture_ProfileImages;
    public GameObject Button_SetPicture;
	public UISprite Sprite_Position;
	public UILabel Label_Positionl;
	public UILabel Label_Tabel;
	public UILabel Label_Liek;
	public UILabel Label_Round;
	public UILabel Label_Champion;
	public UILabel Label_Kill;
	public UILabel Label_Died;
	public GameObject GameObj_MatchRankView;
	public UIGrid Grid_RankList;
	public GameObject UI_RecordRankItem;

	public override void Init()
	{
        // An already assigned root is kept, so a subclass that sets m_gameobj before calling Init,
        // as UserDataView does, is not overwritten.
        if (null == m_gameobj)
        {
            m_gameobj = _OPLogicBase.m_gameObj;
        }
        // Lookups use the exact child names, including spellings such as Label_Positionl and
        // Label_Liek, so the prefab's names must match them.
        GameObj_Common = _OPLogicBase.GetGameObject("GameObj_Common");
		Button_GameRecord = _OPLogicBase.GetGameObject("Button_GameRecord");
		Button_PersonalData = _OPLogicBase.GetGameObject("Button_PersonalData");
		GameObj_UserInfoView = _OPLogicBase.GetGameObject("GameObj_UserInfoView");
        Texture_ProfileImages = _OPLogicBase.GetGameObject("Texture_ProfileImages").GetComponent<UITexture>();

        Button_SetPicture = _OPLogicBase.GetGameObject("Button_SetPicture");

		Sprite_Position = _OPLogicBase.GetGameObject("Sprite_Position").GetComponent<UISprite>();
		Label_Positionl = _OPLogicBase.GetGameObject("Label_Positionl").GetComponent<UILabel>();
		Label_Tabel = _OPLogicBase.GetGameObject("Label_Tabel").GetComponent<UILabel>();
		Label_Liek = _OPLogicBase.GetGameObject("Label_Liek").GetComponent<UILabel>();
		Label_Round = _OPLogicBase.GetGameObject("Label_Round").GetComponent<UILabel>();
		Label_Champion = _OPLogicBase.GetGameObject("Label_Champion").GetComponent<UILabel>();
		Label_Kill = _OPLogicBase.GetGameObject("Label_Kill").GetComponent<UILabel>();
		Label_Died = _OPLogicBase.GetGameObject("Label_Died").GetComponent<UILabel>();
		GameObj_MatchRankView = _OPLogicBase.GetGameObject("GameObj_MatchRankView");
		Grid_RankList = _OPLogicBase.GetGameObject("Grid_RankList").GetComponent<UIGrid>();
		UI_RecordRankItem = _OPLogicBase.GetGameObject("UI_RecordRankItem");
	}
}
