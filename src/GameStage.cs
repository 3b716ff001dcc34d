/*
 * Base stage with empty Begin, Update and End hooks that subclasses override.
 */
using UnityEngine;


public class GameStage
{
    public GameStage()
    {
    }

    public virtual void Begin()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void End()
    {
    }
}
