/*
 * Move behaviour: claims control whenever the tree data reports a nonzero move direction. The
 * motion itself is delegated to its single BHTreeMoveSequence child, which this selector begins,
 * updates each frame after the base tick, and ends together with itself.
 */
using UnityEngine;

public class BHTreeMoveSeletor : BHTreeSelectorBase {

    public BHTreeMoveSeletor(Fighter fighter) : base(fighter)
    {
        _selectorType = BHTreeSelectorType.Move;
    }
    /// <summary>
    /// Runs from the base constructor; _fighter is already assigned by then, so the child gets a
    /// valid fighter.
    /// </summary>
    protected override void AddChild()
    {
        base.AddChild();
        _childList.Add(new BHTreeMoveSequence(_fighter));
    }
    public override BHTreeSelectorBase DoCheck()
    {
        if(_fighter.BHTreeData.IsMoving)
        {
            return this;
        }

        return base.DoCheck();
    }

    public override void OnBegin()
    {
        _currSequence = _childList[0] as BHTreeSquenceBase;
        _currSequence.OnBegin();

        base.OnBegin();
    }

    public override void Update()
    {
        base.Update();
        if(_currSequence != null)
        {
            _currSequence.Update();
        }
    }

    public override void OnEnd()
    {
        base.OnEnd();
        for(int i = 0; i < _childList.Count; i++)
        {
            _childList[i].OnEnd();
        }
    }
}
