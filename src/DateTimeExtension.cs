/*
 * Converts between DateTime and Unix time in seconds, measured from a fixed UTC epoch.
 */
using System;

public static class DateTimeExtension
{
    public static readonly DateTime UnixEpoch = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static DateTime? ParseUnixTime (this DateTime dateTime, string unixTimeSecDoubleString)
    {
        double unixTimeSec;
        // If parsing fails the out value is 0, so bad input and "0" both return null.
        double.TryParse (unixTimeSecDoubleString, out unixTimeSec);
        if (unixTimeSec == 0) {
            return null;
        }

        return FromUnixTimeSec (dateTime, unixTimeSec);
    }

    public static DateTime FromUnixTimeSec (this DateTime dateTime, double unixTimeSec)
    {
        // The receiver is ignored, and the cast to long drops fractional seconds.
        return UnixEpoch.AddSeconds ((long)unixTimeSec);
    }


    public static double ToUnixTimeSec (this DateTime dateTime)
    {
        // Converts to UTC first, so local and UTC inputs for the same instant give the same
        // result.
        return (dateTime.ToUniversalTime () - UnixEpoch).TotalSeconds;
    }
}
