using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks to buy a character skin, showing the skin's idle sprite.
/// </summary>
public class _Popup_1_Agree_2_BuySkin : _Popup_1_Agree
{
    public Image Image_Skin;

    public void _2_Setting(_Manager_1_Skin.class_Skin_Player skin)
    {
        Image_Skin.sprite = skin.Prefab_Sprite_Idle;
    }
}
