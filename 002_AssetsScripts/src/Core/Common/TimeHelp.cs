using System;

/// <summary>
/// Unix time helpers.
/// </summary>
public static class TimeHelp
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Unix time stamp of time: 10 digits gives seconds, otherwise milliseconds (13 digits).
    /// </summary>
    public static string GetTimeStamp(DateTime time, int length = 13)
    {
        var ts = time.ToUniversalTime() - Epoch;
        return length == 10 ? ((long)ts.TotalSeconds).ToString() : ((long)ts.TotalMilliseconds).ToString();
    }

    /// <summary>
    /// Unix seconds to local time.
    /// </summary>
    public static DateTime ConvertStringToDateTime(long timeStamp)
    {
        return Epoch.AddSeconds(timeStamp).ToLocalTime();
    }
}
