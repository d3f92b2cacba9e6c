using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs on a newly loaded main scene, online unless it loads it again offline.</summary>
public abstract class SceneTest
{
    protected readonly List<string> Log = new List<string>();

    protected SceneTest() => Load(true);

    protected void Load(bool online)
    {
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        Log.Clear();
        Debug.Output = Log.Add;
        // The start's store page check goes to a closed port on this machine and fails.
        System.Environment.SetEnvironmentVariable("UNITY_WWW_SERVER", "http://127.0.0.1:1");
        MainScene.Load();
    }

    protected static void Frames(float seconds) => Engine.Run(seconds);

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static GameObject BannerHolder => Find("Canvas").transform.Find("HouseBanner_Holder").gameObject;

    protected static void Down(float x, float y) => EventSystem.Down(new Vector2(x, y));

    protected static void Up(float x, float y) => EventSystem.Up(new Vector2(x, y));

    protected static void Tap(Vector3 at)
    {
        EventSystem.Down(at);
        EventSystem.Up(at);
        Engine.Frame();
    }

    /// <summary>The back key, then frames for what it started.</summary>
    protected static void Back(float seconds = 0.5f)
    {
        Input.Press(KeyCode.Escape);
        Frames(seconds);
    }
}
