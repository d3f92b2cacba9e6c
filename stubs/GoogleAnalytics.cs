// Stand-in for the Google Analytics plugin (GoogleAnalyticsV4, EventHitBuilder), an analytics
// service. Nothing is sent: each session change and hit is printed and kept.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    /// <summary>Each hit as "category / action / label".</summary>
    public readonly List<string> Hits = new List<string>();

    public bool SessionRunning { get; private set; }

    public void StartSession()
    {
        SessionRunning = true;
        Debug.Log("Analytics: session start");
    }

    public void StopSession()
    {
        SessionRunning = false;
        Debug.Log("Analytics: session stop");
    }

    public void LogEvent(EventHitBuilder builder)
    {
        var hit = builder.GetEventCategory() + " / " + builder.GetEventAction() + " / " + builder.GetEventLabel();
        Hits.Add(hit);
        Debug.Log("Analytics: " + hit);
    }
}

public class EventHitBuilder
{
    string category, action, label;

    public EventHitBuilder SetEventCategory(string value) { category = value; return this; }
    public EventHitBuilder SetEventAction(string value) { action = value; return this; }
    public EventHitBuilder SetEventLabel(string value) { label = value; return this; }
    public string GetEventCategory() => category;
    public string GetEventAction() => action;
    public string GetEventLabel() => label;
}
