// Stand-in for the game's link to an outside event-tracking service (not had here): logs the events it is sent.
using UnityEngine;

public class EventsController : MonoBehaviour
{
    public static EventsController instance;

    void Awake()
    {
        instance = this;
    }

    public void LogEvent(string eventName, int value)
    {
        Debug.Log("[events] " + eventName + " " + value);
    }
}
