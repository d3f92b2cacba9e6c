/// <summary>
/// Figures of the current game round.
/// </summary>
public class _Game_Data : _Singleton<_Game_Data>
{
    public float timer_Game;

    public int Number_BonusStar;

    public int Number_Get_Item_Shield;
    public int Number_Get_Item_Potion;
    public int Number_Get_Item_Ice;
    public int Number_Get_Item_Laser;
}
