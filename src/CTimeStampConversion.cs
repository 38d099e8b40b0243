using System;

/// <summary>
/// Server timestamps (seconds since 1970-01-01 UTC) to dates.
/// </summary>
public static class CTimeStampConversion
{
    public static DateTime ConvertFromUnixTimestamp(long a_lTimestamp)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(a_lTimestamp);
    }
}
