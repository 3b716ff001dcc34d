/*
 * A fighter that only adds a name bar, destroying any earlier bar before it creates a new one.
 */
using UnityEngine;

public class Player : Fighter
{
    public Player()
        : base()
    {
    }

    protected override void InitNameBar()
    {
        base.InitNameBar();

        if (_nameBar != null)
        {
            UnityEngine.GameObject.Destroy(_nameBar);
        }

        _nameBar = NamebarTool.CreateNameBar(_Info._msgPlay.name, this.Transform);
        _nameBarTool = _nameBar.GetComponent<NamebarTool>();
    }
}
