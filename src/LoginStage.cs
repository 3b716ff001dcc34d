/*
 * Loads the Login scene when the stage begins; Update and End add nothing to the base stage.
 */
using UnityEngine;


public class LoginStage : GameStage
{
    public LoginStage()
        : base()
    {
    }

    public override void Begin()
    {
        base.Begin();
        Application.LoadLevel("Login");
    }

    public override void Update()
    {
        base.Update();

    }

    public override void End()
    {
        base.End();

    }
}
