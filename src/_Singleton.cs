using UnityEngine;

/// <summary>
/// Base of every manager: the component on the scene sets _Instance in Awake, so it is null until
/// then.
/// </summary>
public class _Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T _Instance;

    protected virtual void Awake()
    {
        _Instance = this as T;
    }
}
