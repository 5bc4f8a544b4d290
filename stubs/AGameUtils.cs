// A plain stand-in for the analytics service: it logs and keeps whether a session is open.
using UnityEngine;

public static class AGameUtils
{
    public static bool sessionOpen { get; private set; }

    public static void initAnalytics()
    {
        sessionOpen = true;
        Debug.Log("analytics: session opened");
    }

    public static void closeAnalytics()
    {
        sessionOpen = false;
        Debug.Log("analytics: session closed");
    }
}
