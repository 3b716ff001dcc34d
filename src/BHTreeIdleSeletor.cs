/*
 * Idle behaviour: claims control only while the fighter is alive and has no move direction, and
 * starts the IDLE action when it begins.
 */
using UnityEngine;

public class BHTreeIdleSeletor : BHTreeSelectorBase {

   
    public BHTreeIdleSeletor(Fighter fighter) : base(fighter)
    {
        _selectorType = BHTreeSelectorType.Idle;
    }

    public override BHTreeSelectorBase DoCheck()
    {
        if(_fighter.BHTreeData.m_blIsDead)
        {
            return null;
        }

        if(_fighter.BHTreeData.IsMoving)
        {
            return null;
        }

        return this;
    }

    public override void OnBegin()
    {
        _fighter.PlayAction(ActionState.IDLE);
        base.OnBegin();
    }
}
