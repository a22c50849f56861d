/*
 * Converts between Unix-style second counts and DateTime values.
 */
using System;

namespace Assets.Scripts.Module.Tool
{
    public static class TimeStampTool
    {
        /// <summary>
        /// Returns seconds since 1970-01-01 UTC, or milliseconds when bflag is false;
        /// Convert.ToInt64 rounds the fraction instead of cutting it off.
        /// </summary>
        public static long GetTimeStamp(bool bflag = true)
        {
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            long ret;

            if (bflag)
                ret = Convert.ToInt64(ts.TotalSeconds);
            else
                ret = Convert.ToInt64(ts.TotalMilliseconds);

            return ret;
        }

        public static int GetTimeStamp(DateTime dt)
        {
            // The base here is 08:00 instead of midnight, so 1970-01-01 08:00:10 yields 10;
            // Convert.ToInt32 throws past the int range.
            DateTime d1 = new DateTime(1970, 1, 1, 8, 0, 0);
            var ts = dt - d1;
            return Convert.ToInt32(ts.TotalSeconds);
        }

        /// <summary>
        /// 服务器时间转换成当地时间
        /// </summary>
        public static DateTime GetDateTime(int timeStamp)
        {
            DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // One second is 10,000,000 ticks, so 60 becomes 600000000 ticks, which is one minute
            // after the local epoch.
            long lTime = timeStamp * 10000000L;
            TimeSpan toNow = new TimeSpan(lTime);

            return dateTimeStart.Add(toNow);
        }

        /// <summary>
        /// 服务器时间转换成当地时间
        /// </summary>
        public static DateTime GetDateTime(string timeStamp)
        {
            DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending seven zeros multiplies by 10,000,000 as text; long.Parse throws on
            // non-numeric input.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);

            return dateTimeStart.Add(toNow);
        }

    }
}
