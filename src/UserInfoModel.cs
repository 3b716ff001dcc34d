/*
 * Caches the user's detail info and match list, both fetched over HTTP through NetworkUpdater. A
 * UserDateEvent is raised once either is available, whether from the cache or from a fresh reply.
 * Setting the icon triggers a new fetch of the detail info.
 */
using UnityEngine;
using usercmd;

public class UserInfoModel : Singleton<UserInfoModel>
{
    public RetDetailInfo m_retDetailInfo { get; private set; }
    public RetMatchList m_matchList { get; private set; }
    public UserInfoModel()
    {
        // Starts out dirty, so the first match-list request goes to the network.
        m_blMathlstDataIsDirty = true;
    }

    public bool m_blMathlstDataIsDirty { get; set; }
    public void ReqUserDetailInfoData(bool forceRefresh = true)
    {
        // Detail info is fetched again by default. Only when forceRefresh is false and data is
        // cached does it skip the request and dispatch the event immediately.
        if (m_retDetailInfo != null && !forceRefresh)
        {
            EventDispatcher.Instance.DispatchEvent(new UserDateEvent(UserDateEvent.USER_DETAIL_INFO_CHANGE));
            return;
        }
        NetworkUpdater.instance.HttpReqDetailInfo(SetDetailData);
    }

    private void SetDetailData(RetDetailInfo value, RetErrorMsg err)
    {
        // On error, the cached value is kept and no event is raised.
        if (err != null)
        {
            return;
        }
        m_retDetailInfo = value;
        // The reply's icon is persisted as CarrerId, whose setter saves PlayerPrefs immediately.
        LocalDataManager.CarrerId = (int)m_retDetailInfo.Icon;
        EventDispatcher.Instance.DispatchEvent(new UserDateEvent(UserDateEvent.USER_DETAIL_INFO_CHANGE));
    }

    public void ReqUserMathList(bool forceRefresh = false)
    {
        if (m_matchList != null && !forceRefresh && !m_blMathlstDataIsDirty)
        {
            EventDispatcher.Instance.DispatchEvent(new UserDateEvent(UserDateEvent.USER_MATH_LIST_CHANGE));
            return;
        }
        NetworkUpdater.instance.HttpReqMathList(MathListDataBack);    
    }
    private void MathListDataBack(RetMatchList list, RetErrorMsg err)
    {
        if (err != null)
        { 
            return;
        }
        m_matchList = list;
        m_blMathlstDataIsDirty = false;
        EventDispatcher.Instance.DispatchEvent(new UserDateEvent(UserDateEvent.USER_MATH_LIST_CHANGE));
    }

    public void ReqSetIcon(int icon)
    {
        NetworkUpdater.instance.HttpReqSetIcon(SetIconBack, icon);    
    }
    private void SetIconBack(RetErrorMsg err)
    {
        // An error with RetCode 0 counts as success. After success, the detail info is fetched
        // again (forced by default), so the new icon reaches CarrerId.
        if (err != null && err.RetCode != 0)
        {
            return;    
        }
        ReqUserDetailInfoData();    
    }
}
