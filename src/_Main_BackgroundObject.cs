using UnityEngine;

/// <summary>
/// On every background creature, so a stage change can find and clear them all.
/// </summary>
public class _Main_BackgroundObject : MonoBehaviour
{
}
