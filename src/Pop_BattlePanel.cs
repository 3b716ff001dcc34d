/*
 * Binds the battle HUD widgets by child name for BattlePanel, which calls this Init through
 * base.Init and then reads these fields. Init first falls back to the logic object's root
 * GameObject when m_gameobj is unset. It then looks up each child by a string equal to its field
 * name and takes the UISprite or UILabel component where the field needs one. Renaming a child in
 * the prefab means changing its string here.
 */
using UnityEngine;

public class Pop_BattlePanel : UIbase {

    #region 属性
	/// <summary>
	/// Buttons stay plain GameObjects so click listeners can be attached directly.
	/// </summary>
	public GameObject Button_Voice;	
	public GameObject Button_Release;	
	public GameObject Button_Promote;	
	public UISprite Sprite_Volume;	
	public UISprite Sprite_VolumeItem;	
	public UISprite Sprite_VolumeItem1;	
	public UISprite Sprite_VolumeItem2;	
	public UISprite Sprite_VolumeItem3;	
	public UISprite Sprite_VolumeItem4;	
	public UILabel Label_Time;	
	public UISprite Sprite_RankingList;	
	public UISprite Sprite_BackGround;	
	/// <summary>
	/// Slots 1 to 3 use sprite markers and slots 4 to 10 use labels. Each marker is paired with its
	/// name label, and BattlePanel gathers both kinds by slot.
	/// </summary>
	public UISprite Sprite_FIrst_1;	
	public UILabel Label_RankingList_1;	
	public UISprite Sprite_FIrst_2;	
	public UILabel Label_RankingList_2;	
	public UISprite Sprite_FIrst_3;	
	public UILabel Label_RankingList_3;	
	public UILabel Label_FIrst_4;	
	public UILabel Label_RankingList_4;	
	public UILabel Label_FIrst_5;	
	public UILabel Label_RankingList_5;	
	public UILabel Label_FIrst_6;	
	public UILabel Label_RankingList_6;	
	public UILabel Label_FIrst_7;	
	public UILabel Label_RankingList_7;	
	public UILabel Label_FIrst_8;	
	public UILabel Label_RankingList_8;	
	public UILabel Label_FIrst_9;	
	public UILabel Label_RankingList_9;	
	public UILabel Label_FIrst_10;	
	public UILabel Label_RankingList_10;	
    public UILabel Label_Spectator;	
	#endregion

    public override void Init()
    {
       // An already assigned root is kept; the logic object's root is used only when it is null.
       if (null == m_gameobj)
        {
            m_gameobj = _OPLogicBase.m_gameObj;
        }

		// Each lookup uses the exact child name. A child without the expected component leaves
		// GetComponent returning null for that field.
		Button_Voice = _OPLogicBase.GetGameObject("Button_Voice");	
		Button_Release = _OPLogicBase.GetGameObject("Button_Release");	
		Button_Promote = _OPLogicBase.GetGameObject("Button_Promote");	
		Sprite_Volume = _OPLogicBase.GetGameObject("Sprite_Volume").GetComponent<UISprite>();	
		Sprite_VolumeItem = _OPLogicBase.GetGameObject("Sprite_VolumeItem").GetComponent<UISprite>();	
		Sprite_VolumeItem1 = _OPLogicBase.GetGameObject("Sprite_VolumeItem1").GetComponent<UISprite>();	
		Sprite_VolumeItem2 = _OPLogicBase.GetGameObject("Sprite_VolumeItem2").GetComponent<UISprite>();	
		Sprite_VolumeItem3 = _OPLogicBase.GetGameObject("Sprite_VolumeItem3").GetComponent<UISprite>();	
		Sprite_VolumeItem4 = _OPLogicBase.GetGameObject("Sprite_VolumeItem4").GetComponent<UISprite>();	
		Label_Time = _OPLogicBase.GetGameObject("Label_Time").GetComponent<UILabel>();	
		Sprite_RankingList = _OPLogicBase.GetGameObject("Sprite_RankingList").GetComponent<UISprite>();	
		Sprite_BackGround = _OPLogicBase.GetGameObject("Sprite_BackGround").GetComponent<UISprite>();	
		Sprite_FIrst_1 = _OPLogicBase.GetGameObject("Sprite_FIrst_1").GetComponent<UISprite>();	
		Label_RankingList_1 = _OPLogicBase.GetGameObject("Label_RankingList_1").GetComponent<UILabel>();	
		Sprite_FIrst_2 = _OPLogicBase.GetGameObject("Sprite_FIrst_2").GetComponent<UISprite>();	
		Label_RankingList_2 = _OPLogicBase.GetGameObject("Label_RankingList_2").GetComponent<UILabel>();	
		Sprite_FIrst_3 = _OPLogicBase.GetGameObject("Sprite_FIrst_3").GetComponent<UISprite>();	
		Label_RankingList_3 = _OPLogicBase.GetGameObject("Label_RankingList_3").GetComponent<UILabel>();	
		Label_FIrst_4 = _OPLogicBase.GetGameObject("Label_FIrst_4").GetComponent<UILabel>();	
		Label_RankingList_4 = _OPLogicBase.GetGameObject("Label_RankingList_4").GetComponent<UILabel>();	
		Label_FIrst_5 = _OPLogicBase.GetGameObject("Label_FIrst_5").GetComponent<UILabel>();	
		Label_RankingList_5 = _OPLogicBase.GetGameObject("Label_RankingList_5").GetComponent<UILabel>();	
		Label_FIrst_6 = _OPLogicBase.GetGameObject("Label_FIrst_6").GetComponent<UILabel>();	
		Label_RankingList_6 = _OPLogicBase.GetGameObject("Label_RankingList_6").GetComponent<UILabel>();	
		Label_FIrst_7 = _OPLogicBase.GetGameObject("Label_FIrst_7").GetComponent<UILabel>();	
		Label_RankingList_7 = _OPLogicBase.GetGameObject("Label_RankingList_7").GetComponent<UILabel>();	
		Label_FIrst_8 = _OPLogicBase.GetGameObject("Label_FIrst_8").GetComponent<UILabel>();	
		Label_RankingList_8 = _OPLogicBase.GetGameObject("Label_RankingList_8").GetComponent<UILabel>();	
		Label_FIrst_9 = _OPLogicBase.GetGameObject("Label_FIrst_9").GetComponent<UILabel>();	
		Label_RankingList_9 = _OPLogicBase.GetGameObject("Label_RankingList_9").GetComponent<UILabel>();	
		Label_FIrst_10 = _OPLogicBase.GetGameObject("Label_FIrst_10").GetComponent<UILabel>();	
        // Label_RankingList_10 closes the ten-slot set that BattlePanel's lists depend on.
        Label_RankingList_10 = _OPLogicBase.GetGameObject("Label_RankingList_10").GetComponent<UILabel>();
        Label_Spectator = _OPLogicBase.GetGameObject("Label_Spectator").GetComponent<UILabel>();
    }

}
