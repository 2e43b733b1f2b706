// Stand-in for the analytics SDK's CollectInfoEvent: records each event in the log.
using UnityEngine;

public static class CollectInfoEvent
{
    public enum EventType
    {
        Purchase_light_
    }

    public static void SendEventWithCount(EventType type, string label, string[] values)
    {
        Debug.Log("CollectInfoEvent " + type + " " + label + " [" + string.Join(", ", values ?? new string[0]) + "]");
    }
}
