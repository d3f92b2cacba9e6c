using UnityEngine;

/// <summary>
/// The player's saved data: chosen skins, language, total play time and stars. Stars are kept in
/// PlayerPrefs and read back in Awake.
/// </summary>
public class _Data : _Singleton<_Data>
{
    public int SkinIndex_Player;
    public int SkinIndex_Stage;
    public SystemLanguage UserLanguage = SystemLanguage.English;

    //총 플레이 시간
    public int TotalTime_Day;
    public int TotalTime_Hour;
    public int TotalTime_Min;
    public float TotalTime_Sec;

    public int Number_Star;

    protected override void Awake()
    {
        base.Awake();
        Number_Star = PlayerPrefs.GetInt("Number_Star", 0);
    }

    public float _GetTotalTime_inSec()
    {
        return ((TotalTime_Day * 24 + TotalTime_Hour) * 60 + TotalTime_Min) * 60 + TotalTime_Sec;
    }

    public void _AddStar(int number)
    {
        Number_Star += number;
        PlayerPrefs.SetInt("Number_Star", Number_Star);
    }
}
