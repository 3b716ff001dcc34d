/*
 * Defines event objects that carry a type string and an optional target object. The subclasses add
 * no behaviour of their own and only publish string constants that name event types for battle,
 * login and user-data events.
 */
using System;
using UnityEngine;

public class BaseEvent
{
    protected string _type;

    private System.Object _ovetObj;

    public int num;

    /// <summary>
    /// The type is fixed at construction, while the target can be replaced later through Target.
    /// </summary>
    public BaseEvent(string type, System.Object evtObj = null)
    {
        _type = type;
        _ovetObj = evtObj;
    }

    public System.Object Target
    {
        get
        {
            return _ovetObj;
        }
        set
        {
            _ovetObj = value;
        }
    }

    public string Type
    {
        get
        {
            return _type;
        }
    }

    public static string CHANGEICON = "changeIcon";

    public static string ADDSTAR = "addStart";

}
public class BattleEvent : BaseEvent
{
    /// <summary>
    /// Subclasses always start with a null target, which callers can set afterwards through Target.
    /// </summary>
    public BattleEvent(string type)
        : base(type, null)
    { 

    }

    public static string Refresh_TopPlayers = "refreshTopPlayers";

}
public class LoginEvent : BaseEvent
{
    public LoginEvent(string type)
        : base(type, null)
    {

    }

    /// <summary>
    /// m_carrer is an unconstrained auto-property and defaults to 0 until it is set.
    /// </summary>
    public int m_carrer
    {
        get;
        set;
    }


    public static string CHANGE_CARRER = "changeCarrer";

    public static string SVR_IDANDACCOUNT_BACK = "svrIDAndAccountBack";
}
public class UserDateEvent : BaseEvent
{
    public UserDateEvent(string type)
        : base(type, null)
    { 
    
    }

    public static string USER_DETAIL_INFO_CHANGE = "userDetailInfoChange";

    public static string USER_MATH_LIST_CHANGE = "userMathInfoListChange";

    /// <summary>
    /// 设置头像成功
    /// </summary>
    public static string USER_SET_ICON_SUCCESS = "userSetIconSuccess";

    public static string USER_TAB_CHANGE = "userTabChange";
    
}
