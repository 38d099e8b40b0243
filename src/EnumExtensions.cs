using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// An enum value as its underlying number.
/// </summary>
public static class EnumExtensions
{
    public static int ToInt(this Enum a_Value)
    {
        return Convert.ToInt32(a_Value);
    }
}

/// <summary>
/// Text helpers used in checks and log lines.
/// </summary>
public static class StringExtensions
{
    public static bool IsNotNullOrEmpty(this string a_strValue)
    {
        return !string.IsNullOrEmpty(a_strValue);
    }

    /// <summary>
    /// The number the text holds, or a_iDefault when it holds none.
    /// </summary>
    public static int ToInt(this string a_strValue, int a_iDefault)
    {
        int value;
        return int.TryParse(a_strValue, out value) ? value : a_iDefault;
    }

    /// <summary>
    /// The items' texts, comma separated, in brackets.
    /// </summary>
    public static string ToText<T>(this List<T> a_lstItems)
    {
        if (a_lstItems == null)
        {
            return "null";
        }
        StringBuilder builder = new StringBuilder("[");
        for (int i = 0; i < a_lstItems.Count; i++)
        {
            builder.Append(i > 0 ? ", " : string.Empty).Append(a_lstItems[i]);
        }
        return builder.Append("]").ToString();
    }
}
