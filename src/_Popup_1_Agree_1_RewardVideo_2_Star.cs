using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers bonus stars for watching a reward video, showing how many.
/// </summary>
public class _Popup_1_Agree_1_RewardVideo_2_Star : _Popup_1_Agree
{
    public Text Text_Number;

    public void _3_SetNumber_BonusStar(int number)
    {
        Text_Number.text = number.ToString();
    }
}
