using System;
using UnityEngine;

/// <summary>
/// The game's logger. A message goes to the Unity log whatever its level, colour or category;
/// Enable is the switch the callers test before building costly messages.
/// </summary>
public static class DebugUtils
{
    public enum DebugLevel
    {
        DEBUG,
        VERBOSE,
        INFO,
        ERRORS_3,
    }

    public enum DebugPriority
    {
        INFO,
    }

    public enum Flag
    {
        Info,
        OnOff,
        Purchasing,
        ERROR,
        Developer3,
        Android,
    }

    public static bool Enable = true;

    public static void Log(object a_Message)
    {
        Debug.Log(a_Message);
    }

    public static void Log(object a_Message, int a_iLevel, DebugCategory debugCategory = DebugCategory.ALL)
    {
        Debug.Log(a_Message);
    }

    public static void Log(object a_Message, DebugCategory debugCategory)
    {
        Debug.Log(a_Message);
    }

    /// <summary>
    /// For the level, colour and flag enums the callers pass in place of a numeric level.
    /// </summary>
    public static void Log(object a_Message, Enum a_Level, DebugCategory debugCategory = DebugCategory.ALL)
    {
        Debug.Log(a_Message);
    }

    public static void Warning(string a_strMessage)
    {
        Debug.LogWarning(a_strMessage);
    }

    public static void Error(string a_strMessage)
    {
        Debug.LogError(a_strMessage);
    }

    public static void LogError(string a_strMessage)
    {
        Debug.LogError(a_strMessage);
    }

    public static void Assert(bool a_bCondition, string a_strMessage)
    {
        if (!a_bCondition)
        {
            Debug.LogError(a_strMessage);
        }
    }
}

public enum DebugColor
{
    Aqua,
    White,
    Black,
    Yellow,
    Blue,
    Green,
}

public enum DebugFlag
{
    ERROR,
    INFO,
    ALL,
}

public enum DebugGroup
{
    DATA_FETCH_FLOW_BIT,
}

public enum LogLevel
{
    ERROR,
    INFO,
}

public enum LogMessageType
{
    error,
}

public enum LoggingController
{
    HIGH_LOGGING,
    ULTIMATE_LOGGING,
}

public enum CLogTypes
{
    ABTEST,
}
