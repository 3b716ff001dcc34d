/*
 * Shows short floating messages. ShowMsg takes a pooled UIPopMessageItem or builds a new one from
 * the UI/Pop_SensitiveWordsPanel prefab. The item slides upward for one second, and is then
 * removed from the UI and returned to the pool through ReturnUIItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopMessageItemMgr : Singleton<PopMessageItemMgr>
{
    private List<UIPopMessageItem> _lstPoolItem;

    public PopMessageItemMgr()
    {
        _lstPoolItem = new List<UIPopMessageItem>();
        _lstShowContent = new List<string>();
    }

    private List<string> _lstShowContent;
    public void ShowMsg(string content)
    {
        // Null or empty messages are dropped before any item is taken.
        if (string.IsNullOrEmpty(content)) 
            return;
        _lstShowContent.Add(content);
        UIPopMessageItem item;
        if (_lstPoolItem.Count > 0)
        {
            item = _lstPoolItem[0];
            _lstPoolItem.RemoveAt(0);
        }
        else
        {
            item = new UIPopMessageItem();
        }
        item.Show(content);
    }

    public void ReturnUIItem(UIPopMessageItem item)
    {
        Singleton<UIManager>.Instance.RemoveChild(item.DisplayObject, true);
        _lstPoolItem.Add(item);
    }
}


public class UIPopMessageItem : IDisplayOjbect
{
    private GameObject _uiItem;
    private UILabel _uiLabel;

    public UIPopMessageItem()
	{
        GameObject goTmp = Resources.Load("UI/Pop_SensitiveWordsPanel") as GameObject;
        _uiItem = GameObject.Instantiate(goTmp) as GameObject;
        _uiLabel = _uiItem.transform.Find("SensitiveWordsBG/Label_SensitiveWords").GetComponent<UILabel>();
	}
    
    public void Show(string content)
    {
        _uiLabel.text = content;
        Singleton<UIManager>.Instance.AddChild(this.DisplayObject);
        _uiItem.transform.localPosition = new Vector3(-30f, 190f, 0);
        // The tween runs from y 190 to 250 over one second with ease-out, matching the 1000 ms
        // timer that ends the display.
        TweenPosition tp = TweenPosition.Begin(this.DisplayObject, 1f, new Vector3(-30f, 250f, 0));
        tp.method = UITweener.Method.EaseOut;
        _timerID = TimerHeap.AddTimer(1000, 0, ShowEnd);
    }

    private uint _timerID;
    void ShowEnd()
    {
        // The timer is deleted by its id before the item goes back to the pool.
        TimerHeap.DelTimer(_timerID);
        Singleton<PopMessageItemMgr>.Instance.ReturnUIItem(this);
    }

    public GameObject DisplayObject
    {
        get { return _uiItem; }
    }
}
