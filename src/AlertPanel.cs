/*
 * Builds one alert dialog from the UI/Pop_AlertPanel prefab, fills its title and content, and
 * routes button clicks to caller callbacks. The constructor instantiates the prefab, finds the
 * labels and the two button layouts by child path, and wires all three buttons once. Show can then
 * be called again on the same instance to reuse it. After a click the panel hands itself back to
 * AlertMgr through PushAlertPanel instead of being destroyed, and Dispose destroys the GameObject
 * for good.
 */
using UnityEngine;
using System;

/// <summary>
/// 提示警告框， 可以注册回掉函数
/// </summary>
public class AlertPanel : System.IDisposable
{
    /// <summary>
    /// Runs when either OK button is clicked. Every Show call replaces it, and it is cleared when
    /// the panel closes.
    /// </summary>
    AlertCallBack.CallBack _onOkFunc;                //点击OK后的回调函数
    AlertCallBack.CallBack _onCancelFunc;            //点击Cancel后的回调函数
    Transform         _alertTransform;              //警告框transform
    GameObject        _alertDisplayObject;           //警告框GameObject
    UILabel           _titleLabel;                  //标题lable
    UILabel           _contentLabel;                //内容label
    GameObject        _onlyOkDisplayObject;          //单个按钮显示的样式
    GameObject        _okAndCancelDisplayObject;  // 2个按钮的显示框体
    GameObject        _okAndCancelDisplayObjectOkBtn;
    GameObject        _okAndCancelDisplayObjectCancelBtn;
    /// <summary>
    /// When true, an OK click runs the callback but leaves the panel open and keeps both callbacks,
    /// so OK can fire again. Cancel ignores this flag.
    /// </summary>
    bool              _notCloseAlert;               //是否关闭提示框 仅用OK回调
    AlertType         _alertType;                   //警告类型


    public AlertPanel()
    {
        // The Find paths below must match the prefab's child names; a missing child makes Find
        // return null and the following member access throw.
        GameObject obj = Resources.Load("UI/Pop_AlertPanel") as GameObject;
        _alertDisplayObject = UnityEngine.Object.Instantiate(obj) as GameObject;
        _alertTransform = _alertDisplayObject.transform;
        _titleLabel = _alertTransform.Find("NoticeTitle").GetComponent<UILabel>();
        _contentLabel = _alertTransform.Find("Label_NoticeContent").GetComponent<UILabel>();
        _onlyOkDisplayObject = _alertTransform.Find("Button_Land").gameObject;
        _okAndCancelDisplayObject = _alertTransform.Find("Button").gameObject;
        _okAndCancelDisplayObjectOkBtn = _alertTransform.Find("Button/Button_Confirm").gameObject;
        _okAndCancelDisplayObjectCancelBtn = _alertTransform.Find("Button/Button_Cancel").gameObject;
        // The single OK button and the OK button of the two-button layout share OnOkClicked, so
        // both layouts confirm the same way.
        UIEventListener.Get(_onlyOkDisplayObject).onClick = OnOkClicked;
        UIEventListener.Get(_okAndCancelDisplayObjectOkBtn).onClick = OnOkClicked;
        UIEventListener.Get(_okAndCancelDisplayObjectCancelBtn).onClick = OnCancelClicked;
    }

    /// <summary>
    /// Any AlertType other than OnlyOk shows the two-button layout. Null callbacks are allowed; the
    /// click then only closes the panel.
    /// </summary>
    public void Show(string tile, string content, AlertType alertType, AlertCallBack.CallBack onOkFunc = null, AlertCallBack.CallBack onCancelFunc = null, bool notCloseAlert = false)
    {
        _titleLabel.text = tile;
        _contentLabel.text = content;
        _onOkFunc = onOkFunc;
        _onCancelFunc = onCancelFunc;
        _alertType = alertType;

        if (_alertType == AlertType.OnlyOk)
        {
            _okAndCancelDisplayObject.SetActive(false);
            _onlyOkDisplayObject.SetActive(true);
        }
        else
        {
            _okAndCancelDisplayObject.SetActive(true);
            _onlyOkDisplayObject.SetActive(false);
        }
        _notCloseAlert = notCloseAlert;
    }

    private void OnOkClicked(GameObject go)
    {
        if (null != _onOkFunc)
        {
            _onOkFunc();
        }
        if (_notCloseAlert)
        {
            return;
        }
        // The caller's callback has already run. The panel goes back to AlertMgr and both
        // callbacks are dropped, so a reused panel cannot fire old handlers.
        Singleton<AlertMgr>.Instance.PushAlertPanel(this);
        _onCancelFunc = null;
        _onOkFunc = null;
    }

    private void OnCancelClicked(GameObject go)
    {
        if (null != _onCancelFunc)
        {
            _onCancelFunc();
        }
        // Unlike OK, Cancel always closes, clearing both callbacks before handing the panel back.
        _onCancelFunc = null;
        _onOkFunc = null;
        Singleton<AlertMgr>.Instance.PushAlertPanel(this);
    }

    #region IDisposable Members

    /// <summary>
    /// Destroys the GameObject immediately. The labels and buttons live under it, so the panel
    /// cannot be shown afterwards.
    /// </summary>
    public void Dispose()
    {
        UnityEngine.Object.DestroyImmediate(DisplayObject);
        _onCancelFunc = null;
        _onOkFunc = null;
        _alertTransform = null;
    }

    #endregion

    public GameObject DisplayObject { get { return _alertDisplayObject; } }
}

/// <summary>
/// 回调函数
/// </summary>
public class AlertCallBack
{
    /// <summary>
    /// Parameterless callback type used for both the OK and the Cancel handlers.
    /// </summary>
    public delegate void CallBack();
}
