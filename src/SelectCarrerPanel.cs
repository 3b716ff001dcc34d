/*
 * Fills the role-selection grid with one CarrerItem per RoleConfig entry. Earlier items are
 * destroyed first, so a repeated Refresh replaces the entries rather than adding to them.
 */
using UnityEngine;
using System.Collections.Generic;
using usercmd;

public class SelectCarrerPanel : Pop_SelectRolePanel
{
    Dictionary<int, RoleConfig> _carrerDict;

    List<CarrerItem> _lstCarrerItem;

    public override void Init()
    {
        // base.Init binds Grid_Role and the RoleCarrerItem template, which Refresh needs, so it
        // must come first.
        base.Init();

        Refresh();
    }

    public override void Refresh()
    {
        base.Refresh();

        ClearAllCarrer();

        _lstCarrerItem = new List<CarrerItem>();

        _carrerDict = RoleConfig.Get();
        foreach (RoleConfig cfg in _carrerDict.Values)
        {
            CarrerItem ritem = new CarrerItem();
            GameObject gameObject = NGUITools.AddChild(this.Grid_Role.gameObject, this.RoleCarrerItem);
            ritem.setObj(gameObject);
            ritem.SetData(cfg);
            _lstCarrerItem.Add(ritem);
        }
        // Lays out the newly added children once all of them are created.
        this.Grid_Role.Reposition();
    }

    void ClearAllCarrer()
    {
        if (null != _lstCarrerItem)
        {
            for (int i = _lstCarrerItem.Count - 1; i >= 0; i--)
            {
                _lstCarrerItem[i].Destroy();
                _lstCarrerItem[i] = null;
            }
            _lstCarrerItem.Clear();
            _lstCarrerItem = null;
        }
    }
}
