/*
 * Converts between Unix timestamps in whole seconds and DateTime using a static UTC epoch field;
 * ToDateTime returns local time, and ToTimeStamp converts its argument to UTC first.
 */
using System;

public static class DateTimeExt
{
    private static DateTime BaseDataTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>

    /// 将Unix时间戳转换为DateTime类型时间

    /// </summary>

    public static DateTime ToDateTime(this long timeStamp)
    {
        return BaseDataTime.AddSeconds(timeStamp).ToLocalTime();
    }

    /// <summary>

    /// 将c# DateTime时间格式转换为Unix时间戳格式

    /// </summary>

    public static long ToTimeStamp(this DateTime dateTime)
    {
        TimeSpan ts = dateTime.ToUniversalTime() - BaseDataTime;
        return (long)ts.TotalSeconds;
    }

}
