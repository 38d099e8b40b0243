using System;

/// <summary>
/// Marks a method as a debug command under the given label.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class FunctionCallerAttribute : Attribute
{
    public readonly string m_strLabel;

    public FunctionCallerAttribute(string a_strLabel)
    {
        m_strLabel = a_strLabel;
    }
}
