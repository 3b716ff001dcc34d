/// <summary>
/// Six action-state codes stored as the strings "1" to "6", not integers.
/// </summary>
public static class ActionState
{
    public const string IDLE = "1";
    public const string RUN = "2";
    public const string FAIL = "3";
    public const string WIN = "4";
    public const string LEFT = "5";
    public const string RIGHT = "6";

}
