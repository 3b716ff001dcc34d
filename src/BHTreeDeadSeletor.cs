/*
 * Death behaviour for a fighter. It claims control whenever the fighter's tree data is flagged
 * dead, plays the FAIL action and schedules timed callbacks. A hero also plays the death sound
 * and, after its first tick, shows the death panel. Every fighter is hidden when the second tick
 * fires. The base node's Update drives the hero tick, this class's Update drives the hide tick,
 * and OnEnd disposes both.
 */
using UnityEngine;

public class BHTreeDeadSeletor : BHTreeSelectorBase {

    private FrameTick _hideTransframeTick;

    public BHTreeDeadSeletor(Fighter fighter) : base(fighter)
    {
        _selectorType = BHTreeSelectorType.Death;
    }

    public override BHTreeSelectorBase DoCheck()
    {
        if(_fighter.BHTreeData.m_blIsDead)
        {
            return this;
        }

        return base.DoCheck();
    }

    public override void OnBegin()
    {
        base.OnBegin();
        _fighter.PlayAction(ActionState.FAIL);

        if (_fighter is Hero)
        {
            _tick = new FrameTick(1.5f, OnShowDeadPanel, false, true);
            
            // 播放玩家死亡的声音
            SoundManager.instance.PlayEffectSound(SoundType.Death);
        }

        // This tick is created for every fighter, not only heroes, and calls OnRemovePlayer after
        // the 5 interval given to FrameTick.
        _hideTransframeTick = new FrameTick(5f, OnRemovePlayer, false, true);
    }

    private void OnRemovePlayer()
    {
        if(_fighter.Transform != null)
        {
            _fighter.Hide();
        }
    }

    private void OnShowDeadPanel()
    {
        // No panel appears once the battle model reports the end room.
        if (Singleton<BattleDataModel>.Instance.m_blIsEndRoom)
        {
            return;
        }
        Singleton<UIManager>.Instance.ShowUI(UIPanelName.HeroDead);
    }

    public override void Update()
    {
        if (_hideTransframeTick != null && _hideTransframeTick.Enabled)
        {
            _hideTransframeTick.Update();
        }
        base.Update();
    }

    public override void OnEnd()
    {
        if (_hideTransframeTick != null)
        {
            _hideTransframeTick.Dispose();
        }
        _hideTransframeTick = null;
        base.OnEnd();
    }

}
