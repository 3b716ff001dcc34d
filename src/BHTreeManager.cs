/*
 * Picks the state selector that drives one fighter. On every Update, the selectors are checked in
 * fixed priority order (dead, move, idle), and the first non-null result of DoCheck wins. Keeping
 * the same selector calls its Update. Switching calls OnEnd on the old selector before OnBegin on
 * the new one. ChangeSelectorByType forces a switch by type without running the checks.
 */
using System;
using System.Collections.Generic;

public class BHTreeManager : IDisposable
{
    private Fighter _owner;

    // BHTreeSelector
    private List<BHTreeSelectorBase> _childList;
    private BHTreeSelectorBase _currSelector;

    public BHTreeManager(Fighter fighter)
    {
        _owner = fighter;

        _childList = new List<BHTreeSelectorBase>();
        InitSeletor();
    }

    /// <summary>
    /// 初始化强制优先级最高的几个状态判断
    /// </summary>
    private void InitSeletor()
    {
        // List order is priority: Update stops at the first check that returns a selector, so dead
        // overrides move and move overrides idle.
        _childList.Add(new BHTreeDeadSeletor(_owner));
        _childList.Add(new BHTreeMoveSeletor(_owner));
        _childList.Add(new BHTreeIdleSeletor(_owner));
    }

    /// <summary>
    /// Asking for the current type, or for a type that is not in the list, leaves the current
    /// selector untouched.
    /// </summary>
    public void ChangeSelectorByType(BHTreeSelectorType type)
    {
        if (_currSelector != null && _currSelector.SelectorType == type)
        {
            return;
        }

        BHTreeSelectorBase selector = null;
        for (int i = 0; i < _childList.Count; i++)
        {
            if (_childList[i].SelectorType == type)
            {
                selector = _childList[i];
                break;
            }
        }

        if (selector == null)
        {
            return;
        }

        if (_currSelector != null)
        {
            _currSelector.OnEnd();
        }

        _currSelector = selector;
        _currSelector.OnBegin();
    }

    public void Update()
    {
        if (_childList == null || _childList.Count == 0)
        {
            return;
        }

        int iCount = _childList.Count;
        BHTreeSelectorBase bhTreeSelector = null;
        for (int i = 0; i < iCount; i++)
        {
            bhTreeSelector = _childList[i].DoCheck();
            if (bhTreeSelector != null)
            {
                break;
            }
        }

        // When no check returns a selector, the current one stays in place but is not updated.
        if (bhTreeSelector == null)
        {
            return;
        }

        // A newly chosen selector only gets OnBegin this frame; its Update starts on the next
        // frame it is still chosen.
        if (_currSelector == null)
        {
            _currSelector = bhTreeSelector;
            _currSelector.OnBegin();
        }
        else if (_currSelector == bhTreeSelector)
        {
            _currSelector.Update();
        }
        else
        {
            _currSelector.OnEnd();
            _currSelector = bhTreeSelector;
            _currSelector.OnBegin();
        }
    }

    /// <summary>
    /// Disposes every selector and drops the list, after which Update returns early.
    /// </summary>
    public void Dispose()
    {
        _currSelector = null;
        _owner = null;
        if (_childList != null)
        {
            foreach (BHTreeSelectorBase sequence in _childList)
            {
                sequence.Dispose();
            }
            _childList.Clear();
            _childList = null;
        }
    }
}
