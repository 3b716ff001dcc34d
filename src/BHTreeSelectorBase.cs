/*
 * Base for behaviours bound to one fighter. DoCheck returns the selector that wants control, or
 * null, and subclasses set their type and add their children.
 */
using UnityEngine;

public class BHTreeSelectorBase : BHTreeNodeBase {

    protected Fighter _fighter;

    protected BHTreeSquenceBase _currSequence;
    protected BHTreeSelectorType _selectorType;

    public BHTreeSelectorBase(Fighter fighter)
    {
        _fighter = fighter;
        _selectorType = BHTreeSelectorType.None;

        // This is a virtual call from the constructor: overrides run before the subclass
        // constructor body, with only _fighter set.
        AddChild();
    }

    protected virtual void AddChild()
    {
    }

    public virtual BHTreeSelectorBase DoCheck()
    {
        return null;
    }

    public BHTreeSelectorType SelectorType
    {
        get { return _selectorType; }
    }
}
