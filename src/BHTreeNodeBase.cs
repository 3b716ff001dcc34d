/*
 * Base node of the fighter behaviour tree; it tracks a lifecycle status and owns a child list and
 * an optional FrameTick. OnBegin marks the node started, and each Update marks it running and
 * advances the tick while that is enabled. OnEnd marks it ended and drops the tick, and Dispose
 * tears down the children and the tick recursively.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BHTreeNodeBase : IDisposable
{

    private BHTreeNodeStatus _statu;
    protected List<BHTreeNodeBase> _childList;
    protected FrameTick _tick;

    public BHTreeNodeBase()
    {
        _childList = new List<BHTreeNodeBase>();
    }

    public virtual void OnBegin()
    {

        _statu = BHTreeNodeStatus.Start;
    }

    public virtual void Update()
    {
        if (_statu != BHTreeNodeStatus.Running)
        {
            _statu = BHTreeNodeStatus.Running;
        }

        if((_tick != null) && _tick.Enabled)
        {
            _tick.Update();
        }
    }

    public virtual void OnEnd()
    {
        _statu = BHTreeNodeStatus.End;
        if(_tick != null)
        {
            _tick.Dispose();
            _tick = null;
        }
    }

    public virtual bool IsRunning
    {
        // A node that has begun but not yet been updated already counts as running.
        get { return _statu == BHTreeNodeStatus.Running || _statu == BHTreeNodeStatus.Start; }
    }

    public virtual void Dispose()
    {
        _statu = BHTreeNodeStatus.Dispose;
        if(_childList != null)
        {
            foreach(var r in _childList)
            {
                r.Dispose();
            }
            _childList.Clear();
            // After Dispose the child list is null, so the node holds no children afterwards.
            _childList = null;
        }

        if(_tick != null)
        {
            _tick.Dispose();
            _tick = null;
        }
    }
}
