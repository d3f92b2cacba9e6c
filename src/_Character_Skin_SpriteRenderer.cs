/*
 * Shows the player character in the world with SpriteRenderers, using the same index rule as the
 * canvas version. Index 2 and up uses a skin sprite from _Manager_1_Skin with a reset transform.
 * Lower indexes copy a photo from the custom menu, clipped by Mask. Here the photo is drawn by
 * MainImage itself, and colour calls tint MainImage for skins or Photo_Cover for photos.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Character_Skin_SpriteRenderer : MonoBehaviour
{
    [SerializeField] SpriteRenderer MainImage;
    [SerializeField] GameObject Mask;
    [SerializeField] SpriteRenderer Photo_Cover;

    [HideInInspector] public int _Index = -1;
    /// <summary>
    /// Cached once for all instances from _Main_Manager_4_Object.
    /// </summary>
    static _MainScene_Custom_0 Menu_Photo = null;

    public void _Set(int index)
    {
        _Index = index;

        if (_Index >= 2)
        {
            Mask.SetActive(false);
            // Skins are drawn unclipped and at the origin, undoing any photo transform left by an
            // earlier call.
            MainImage.maskInteraction = SpriteMaskInteraction.None;
            _Set_Expression(CharacterSkinExpression._Idle);
            MainImage.transform.localPosition = Vector3.zero;
            MainImage.transform.localEulerAngles = Vector3.zero;
            MainImage.transform.localScale = Vector3.one;
        }
        else
        {
            if (Menu_Photo == null)
            {
                Menu_Photo = _Singleton<_Main_Manager_4_Object>._Instance._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>();
            }

            Menu_Photo._Setting();

            Mask.SetActive(true);
            MainImage.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            // Any index below 2 other than 0, including the initial -1, picks _Photo_1.
            var image = _Index == 0 ? Menu_Photo._Photo_0 : Menu_Photo._Photo_1;
            var Trf = image.transform;
            MainImage.sprite = image.sprite;
            MainImage.color = image.color;

            // A fully transparent photo keeps the previous transform. Otherwise position is
            // divided by 100, while rotation and scale are copied unchanged.
            if(image.color.a != 0)
            {
                MainImage.transform.localPosition = Trf.localPosition / 100f;
                MainImage.transform.localEulerAngles = Trf.localEulerAngles;
                MainImage.transform.localScale = Trf.localScale;
            }
        }
    }

    /// <summary>
    /// Stays in effect until the next _Set, which sets the mask interaction again.
    /// </summary>
    public void _Set_MaskInterAction_OutSide()
    {
        MainImage.maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
    }

    /// <summary>
    /// The skin branch of _Set leaves MainImage.color as it was, so the white call here clears any
    /// photo colour left from before.
    /// </summary>
    public void _Set()
    {
        _Set(_Singleton<_Data>._Instance.SkinIndex_Player);
        _Set_Color_White();
    }

    public void _Set_Expression(CharacterSkinExpression expression)
    {
        // Photos have no expression sprites, so MainImage keeps the photo sprite.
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
    /// Uses the same cover rule as the canvas version: white becomes clear and other colours get
    /// alpha 0.75. For photos, MainImage keeps the colour copied from the menu image.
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
