// Stand-in for NGUI's UIPopupList: the item texts with their data; selecting another item runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public List<object> itemData = new List<object>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mSelectedItem;
    private object mData;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value)
                return;
            mSelectedItem = value;
            int index = value == null ? -1 : items.IndexOf(value);
            mData = index >= 0 && index < itemData.Count ? itemData[index] : null;
            // Runs onChange without setting a static current popup, unlike NGUI, where
            // UIPopupList.current names the sender while onChange runs.
            EventDelegate.Execute(onChange);
        }
    }

    // The data of the selected item.
    public object data
    {
        get { return mData; }
    }

    public void Clear()
    {
        items.Clear();
        itemData.Clear();
    }

    public void AddItem(string text)
    {
        AddItem(text, null);
    }

    public void AddItem(string text, object data)
    {
        items.Add(text);
        itemData.Add(data);
    }
}
