/// <summary>
/// Main screen: its object is active while the main screen shows and inactive while a game runs.
/// </summary>
public class _MainScene_1_Data : _Singleton<_MainScene_1_Data>
{
}
