// Stand-in for the game's link to an outside analytics service (not had here): logs the screens and events it is sent.
using UnityEngine;

public class AnalyticsController : MonoBehaviour
{
    public static AnalyticsController instance;

    void Awake()
    {
        instance = this;
    }

    public void LogScreen(string screen)
    {
        Debug.Log("[analytics-controller] screen " + screen);
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("[analytics-controller] event " + category + " | " + action + " | " + label + " | " + value);
    }
}
