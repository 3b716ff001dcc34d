/// <summary>
/// Login and sub-server connection states; None is 0, the default.
/// </summary>
public enum ServerState
{
    None,
    LoginConnecting,
    LoginConnected,
    LoginDisconnect,

    SubConnecting,
    SubConnected,
    SubDisConnect
}
