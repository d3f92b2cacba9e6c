/*
 * Shows the player character on a UI canvas, either as a skin sprite or as a custom photo. Indexes
 * 2 and up take sprites from _Manager_1_Skin's Skin_Player entry and support expressions. Lower
 * indexes copy the sprite, color and transform of a photo image from the custom menu and draw it
 * under Mask. Colour calls tint the skin image directly; for photos they tint a Photo_Cover
 * overlay, so the photo's own colour stays intact.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Character_Skin_Canvas : MonoBehaviour
{
    [SerializeField] GameObject Mask;
    /// <summary>
    /// Shared by every instance; it is found once through _Main_Manager_4_Object and then reused.
    /// </summary>
    static _MainScene_Custom_0 Menu_Photo = null;
    [SerializeField] Image Photo_Body;
    [SerializeField] Image MainImage;
    [SerializeField] Image Photo;
    [SerializeField] Image Photo_Cover;

    public int _Index = -1;

    public void _Set(int index)
    {
        _Index = index;
        // All images start hidden so only the branch chosen below shows anything.
        MainImage.enabled = false;
        Photo.enabled = false;
        Photo_Body.enabled = false;

        //  이미지 변경
        if (_Index >= 2)
        {
            Mask.SetActive(false);
            MainImage.enabled = true;
            _Set_Expression(CharacterSkinExpression._Idle);

        }
        else
        {
            if (Menu_Photo == null)
            {
                Menu_Photo = _Singleton<_Main_Manager_4_Object>._Instance._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>();
            }

            // Refreshed before each read so the copied photo matches the menu's current state.
            Menu_Photo._Setting();

            Mask.SetActive(true);
            Photo.enabled = true;
            Photo_Body.enabled = true;
            Image image = null;

            // Any index below 2 other than 0, including the initial -1, uses _Photo_1.
            if(_Index == 0) image = Menu_Photo._Photo_0;
            else image = Menu_Photo._Photo_1;

            Photo.sprite = image.sprite;
            Photo.color = image.color;
            if (Photo.sprite != null)
            {
                Photo.SetNativeSize();

                Photo.transform.localPosition = image.transform.localPosition;
                Photo.transform.localRotation = image.transform.localRotation;
                Photo.transform.localScale = image.transform.localScale;
            }
            else
            {
                // A photo without a sprite is hidden instead of being shown with none.
                Photo.enabled = false;
            }
        }
    }

    /// <summary>
    /// Shows the player's selected skin with no tint.
    /// </summary>
    public void _Set()
    {
        _Set(_Singleton<_Data>._Instance.SkinIndex_Player);
        _Set_Color_White();
    }

    public void _Set_Expression(CharacterSkinExpression expression)
    {
        // Photos have no expression sprites, so only skin indexes change here.
        if (_Index < 2) return;

        switch (expression)
        {
            case CharacterSkinExpression._Idle:
                MainImage.sprite = _Singleton<_Manager_1_Skin>._Instance.Skin_Player[_Index].Prefab_Sprite_Idle;
                break;
            case CharacterSkinExpression._Potion:

                MainImage.sprite = _Singleton<_Manager_1_Skin>._Instance.Skin_Player[_Index].Prefab_Sprite_Potion;
                break;
            case CharacterSkinExpression._HighScore:
                MainImage.sprite = _Singleton<_Manager_1_Skin>._Instance.Skin_Player[_Index].Prefab_Sprite_HighScore;
                break;
            case CharacterSkinExpression._Dead:
                MainImage.sprite = _Singleton<_Manager_1_Skin>._Instance.Skin_Player[_Index].Prefab_Sprite_Dead;
                break;
        }
    }

    /// <summary>
    /// For photos, white clears the cover entirely, and any other colour is drawn over the photo at
    /// 0.75 alpha; for example, _Set_Color_Red puts (1, 133/255, 133/255, 0.75) over it.
    /// </summary>
    public void _Set_Color(Color newColor)
    {
        if (_Index >= 2)
        {
            Photo_Cover.enabled = false;
            MainImage.color = newColor;
        }
        else
        {
            if (newColor != Color.white)
            {
                newColor.a = 0.75f;
            }
            else
            {
                newColor = Color.clear;
            }
            Photo_Cover.enabled = true;
            Photo_Cover.color = newColor;
        }
        
    }

    public void _Set_Color_White()
    {
        _Set_Color(Color.white);
    }

    public void _Set_Color_Disable()
    {
        _Set_Color(new Color(45f / 255f, 57f / 255f, 57f / 255f));
    }

    public void _Set_Color_Red()
    {
        _Set_Color(new Color(1f, 133f / 255f, 133f / 255f));
    }
}
