/*
 * Passes a format string and its argument array straight to Debug.LogFormat.
 */
using UnityEngine;

public static class Logger2
{
    public static void LogFormat(string format, object[] args)
    {
        Debug.LogFormat(format, args);
    }
}
