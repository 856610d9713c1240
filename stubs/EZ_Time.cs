// Stand-in for the EZ_Time plug-in, which asks a time server for the time: here it takes this
// machine's UTC clock and opens no address.
using System;
using System.Collections;

public static class EZ_Time
{
    public static DateTime myDateTime;

    public static IEnumerator GetServerTime(string url)
    {
        yield return null;
        myDateTime = DateTime.UtcNow;
    }
}
