using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers a skin challenge, showing that player skin's idle sprite.
/// </summary>
public class _Popup_2_ChallengeSkin : _Popup_1_Agree
{
    public Image Image_Skin;

    public void _2_Setting(int index_Skin)
    {
        Image_Skin.sprite = _Manager_1_Skin._Instance.Skin_Player[index_Skin].Prefab_Sprite_Idle;
    }
}
