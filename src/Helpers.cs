/*
 * Formats a count of seconds as zero-padded minutes and seconds for timers.
 */
using UnityEngine;

public static class Helpers {

    // For example, 125 seconds gives "02:05".
    public static string timeToGameString(float seconds)
    {
        string m = Mathf.Floor(seconds / 60).ToString("00");
        string s = Mathf.Floor(seconds % 60).ToString("00");
        return m + ":" + s;
    }
}
