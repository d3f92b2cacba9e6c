/// <summary>
/// Items of the current game round.
/// </summary>
public class _Game_Manager_3_Item : _Singleton<_Game_Manager_3_Item>
{
    public int _Number_getStar;
}
