/*
 * Formats a number of seconds as text. It returns either a single hours, minutes or seconds
 * component, or a combined string such as 1h 2m 05s for 3725 seconds.
 */
using System;
using UnityEngine;

public static class TimeFormat
{
    public enum Type { None, Hours, Minutes, Seconds }

    public static string GetTimeAsString(float seconds, Type type)
	{
        TimeSpan t = TimeSpan.FromSeconds(seconds);

        switch (type)
        {
            case Type.None:
                return GetTimeAsString(seconds);

            case Type.Hours:
                // Hours is the TimeSpan component, so whole days are dropped: 90000 seconds gives
                // 1.
                return string.Format("{0:D1}", t.Hours);

            case Type.Minutes:
                return string.Format("{0:D1}", t.Minutes);

            case Type.Seconds:
                return string.Format("{0:D1}", t.Seconds);
        }

        // Reached only for enum values outside the switch, which fall back to the combined format.
        return GetTimeAsString(seconds);
    }

    public static string GetTimeAsString(float seconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(seconds);
        string timeString = string.Empty;
        timeString += string.Format("{0:D1}", t.Hours);
        timeString += "h ";
        timeString += string.Format("{0:D1}", t.Minutes);
        timeString += "m ";
        // Only the seconds are padded to two digits; D1 leaves hours and minutes unpadded.
        timeString += string.Format("{0:D2}", t.Seconds);
        timeString += "s";

        return timeString;
    }
}
