/*
 * Debug output of the project: passes to UnityEngine.Debug while EnableLog is on. GameLogTool
 * switches it on when its overlay is enabled.
 */
using UnityEngine;

public static class Debuger
{
    public static bool EnableLog = true;

    public static void Log(object message)
    {
        if (EnableLog)
        {
            Debug.Log(message);
        }
    }

    public static void LogWarning(object message)
    {
        if (EnableLog)
        {
            Debug.LogWarning(message);
        }
    }

    public static void LogError(object message)
    {
        if (EnableLog)
        {
            Debug.LogError(message);
        }
    }
}
