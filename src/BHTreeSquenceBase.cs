/*
 * Base for fighter-bound sequences; the default DoCheck returns null, meaning no sequence is
 * selected.
 */
using UnityEngine;

public class BHTreeSquenceBase : BHTreeNodeBase {

    protected Fighter _fighter;

    public BHTreeSquenceBase(Fighter fighter)
    {
        _fighter = fighter;
    }

    public virtual BHTreeSquenceBase DoCheck()
    {
        return null;
    }
}
