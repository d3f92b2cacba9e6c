using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the full-screen touch blocker and the reward video timer.
/// </summary>
public class _Main_Manager_1_Event : _Singleton<_Main_Manager_1_Event>
{
    public Image BlockTouch;

    public float timer_Open_RewardVideo;

    /// <summary>The blocker catches every touch.</summary>
    public void _Event_Touch_Disable()
    {
        BlockTouch.raycastTarget = true;
    }

    /// <summary>Touches go through the blocker again.</summary>
    public void _Event_Touch_Enable()
    {
        BlockTouch.raycastTarget = false;
    }
}
