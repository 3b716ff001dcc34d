/*
 * Personal-data view inside the user center. SetObject shares the center's root object, binds
 * widgets through Init and hides both sub-views. ShowUI displays the data area, subscribes to
 * detail-info changes and requests fresh data; CloseUI unsubscribes and hides it. Each change
 * event refills the labels, the profile texture and the location.
 */
using UnityEngine;

public class UserDataView : Pop_UserInfoPanel
{
    CountryAndCityItem _countryItem;
    public void SetObject(GameObject go)
    {
        m_gameobj = go;
        if (_OPLogicBase == null)
        {
            _OPLogicBase = new OPLogicBase();
        }
        _OPLogicBase.m_gameObj = m_gameobj;
        Init();

        GameObj_MatchRankView.SetActive(false);
        GameObj_UserInfoView.SetActive(false);
        UIEventListener.Get(Button_SetPicture).onClick = OnSetIcon;
    }

    void OnSetIcon(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowUI(UIPanelName.SelectCarrer);
    }

	/// <summary>
	/// Overrides ShowUI without calling the base, so nothing is loaded or instantiated; the object
	/// already exists from SetObject.
	/// </summary>
	public override void ShowUI(string uiName)
	{
        GameObj_UserInfoView.SetActive(true);
        EventDispatcher.Instance.AddEventListener(UserDateEvent.USER_DETAIL_INFO_CHANGE, OnUserDetailInfoChange);
        Singleton<UserInfoModel>.Instance.ReqUserDetailInfoData(true);
	}

	public override void CloseUI()
	{
        EventDispatcher.Instance.RemoveEventListener(UserDateEvent.USER_DETAIL_INFO_CHANGE, OnUserDetailInfoChange);
        GameObj_UserInfoView.SetActive(false);
	}

    void OnUserDetailInfoChange(BaseEvent evt)
    {
        if (null == _countryItem)
        {
            _countryItem = new CountryAndCityItem();
            _countryItem.Set(Sprite_Position, Label_Positionl);
        }

		usercmd.RetDetailInfo retInfo = Singleton<UserInfoModel>.Instance.m_retDetailInfo;		
		Label_Tabel.text = retInfo.Money.ToString();		 
		Label_Liek.text = retInfo.StarNum.ToString();		 
		Label_Round.text = retInfo.PlayNum.ToString();		
		Label_Champion.text = retInfo.FirstNum.ToString();		
		Label_Kill.text = retInfo.KillNum.ToString();		
		Label_Died.text = retInfo.DeadNum.ToString();

        int carrerId = 101;
        // An Icon of zero keeps the fallback id 101.
        if (retInfo.Icon > 0)
        {
            carrerId = (int)retInfo.Icon;
        }
        Texture_ProfileImages.mainTexture = Resources.Load<Texture>(AssetPathUtil.GetTexturePath(carrerId));

        if (retInfo.Location == 0)
        {
            // A zero Location gets a default packed value whose upper 16 bits are 156 and lower 16
            // bits are 31; the next line splits these two parts out again.
            retInfo.Location = (156 << 16) + 31;
        }
        _countryItem.Rend((retInfo.Location >> 16), (retInfo.Location & 0xFFFF));
    }
}
