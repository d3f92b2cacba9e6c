/*
 * Checks how the skin and image components on the main scene swap sprites, tints, masks and photo
 * transforms by index. It also checks how the scene applies the saved skin and stage indices and
 * the user's language when it starts. Sprite skins take their sprites by expression and their
 * tints directly, while photo skins copy the photo transform saved by the custom menu and tint a
 * cover instead. Tests that change saved data before the first frame expect the scene start to
 * read it then.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkinTests : SceneTest
{
    /// <summary>
    /// Turns 0–255 channels into Unity's 0–1 colour, e.g. Rgb(255, 133, 133) is (1, 0.522, 0.522,
    /// 1).
    /// </summary>
    static Color Rgb(float r, float g, float b, float a = 1f) => new Color(r / 255f, g / 255f, b / 255f, a);

    [Fact]
    public void Sprite_skins_show_each_expression_and_take_tints_directly()
    {
        Engine.Frame();
        var ui = Find("Character_UI").GetComponent<_Character_Skin_Canvas>();
        var uiImage = ui.transform.Find("MainImage").GetComponent<Image>();
        // Index 3 is a sprite skin: the main image shows its sprite per expression, and the mask
        // used by photos stays off.
        ui._Set(3);
        Assert.Equal("Prefab_TigerW_Idle", uiImage.sprite.name);
        Assert.True(uiImage.enabled);
        Assert.False(ui.transform.Find("Mask").gameObject.activeSelf);
        ui._Set_Expression(CharacterSkinExpression._HighScore);
        Assert.Equal("Prefab_TigerW_HighScore", uiImage.sprite.name);
        ui._Set_Color_Red();
        Assert.Equal(Rgb(255, 133, 133), uiImage.color);

        var world = Find("Character").GetComponent<_Character_Skin_SpriteRenderer>();
        var worldImage = world.transform.Find("MainImage").GetComponent<SpriteRenderer>();
        // The world character uses a SpriteRenderer; skin 4 has its own dead sprite and no mask
        // interaction.
        world._Set(4);
        world._Set_Expression(CharacterSkinExpression._Dead);
        Assert.Equal("Prefab_Panda_Dead", worldImage.sprite.name);
        Assert.Equal(SpriteMaskInteraction.None, worldImage.maskInteraction);
        world._Set_Color_Disable();
        Assert.Equal(Rgb(45, 57, 57), worldImage.color);
    }

    [Fact]
    public void Photo_skins_copy_the_photo_saved_when_the_custom_menu_closed()
    {
        var customMenu = _Main_Manager_4_Object._Instance._MainScene_Menu_Custom;
        // The custom menu must be active for its photo to be edited. MenuExit saves the photo
        // transform and closes the menu, and resetting the photo afterwards shows that the skins
        // use the saved values, not the live ones.
        customMenu.SetActive(true);
        var custom = customMenu.GetComponent<_MainScene_Custom_0>();
        var photo = custom._Photo_0.transform;
        photo.localPosition = new Vector3(250, -50);
        photo.localEulerAngles = new Vector3(0, 0, 30);
        photo.localScale = new Vector3(2, 2, 1);
        custom.MenuExit();
        Assert.False(customMenu.activeSelf);
        photo.localPosition = Vector3.zero;

        var world = Find("Character").GetComponent<_Character_Skin_SpriteRenderer>();
        var worldImage = world.transform.Find("MainImage").GetComponent<SpriteRenderer>();
        // Skin 0 is a photo. The world sprite copies the saved transform with the position divided
        // by 100 (250, -50 becomes 2.5, -0.5) and rotation and scale unchanged. It shows inside
        // the mask and keeps the photo for every expression.
        world._Set(0);
        Assert.Equal("Photo_0", worldImage.sprite.name);
        Assert.Equal(new Vector3(2.5f, -0.5f), worldImage.transform.localPosition);
        Assert.Equal(new Vector3(0, 0, 30), worldImage.transform.localEulerAngles);
        Assert.Equal(new Vector3(2, 2, 1), worldImage.transform.localScale);
        Assert.Equal(SpriteMaskInteraction.VisibleInsideMask, worldImage.maskInteraction);
        Assert.True(world.transform.Find("Mask").gameObject.activeSelf);
        world._Set_Expression(CharacterSkinExpression._Dead);
        Assert.Equal("Photo_0", worldImage.sprite.name);

        var ui = Find("Character_UI").GetComponent<_Character_Skin_Canvas>();
        // The canvas skin keeps the saved position in pixels, sizes the photo to 400 by 400 and
        // hides the main image.
        ui._Set(0);
        var uiPhoto = ui.transform.Find("Mask").Find("Photo").GetComponent<Image>();
        Assert.True(uiPhoto.enabled);
        Assert.Equal("Photo_0", uiPhoto.sprite.name);
        Assert.Equal(new Vector3(250, -50), uiPhoto.transform.localPosition);
        Assert.Equal(new Vector2(400, 400), ((RectTransform)uiPhoto.transform).sizeDelta);
        Assert.False(ui.transform.Find("MainImage").GetComponent<Image>().enabled);

        var cover = ui.transform.Find("Mask").Find("Photo_Cover").GetComponent<Image>();
        // For photos the tint goes to a cover over the photo at 0.75 alpha, and white clears it.
        ui._Set_Color_Red();
        Assert.True(cover.enabled);
        Assert.Equal(Rgb(255, 133, 133, 0.75f), cover.color);
        ui._Set_Color_White();
        Assert.Equal(Color.clear, cover.color);

        // A sprite skin turns the photo off again.
        ui._Set(1);
        Assert.False(uiPhoto.enabled);
    }

    [Fact]
    public void Language_images_take_the_language_index_and_other_languages_leave_them_alone()
    {
        var cases = new (SystemLanguage, string)[]
        {
            (SystemLanguage.Korean, "Title_Korean"), (SystemLanguage.English, "Title_English"),
            (SystemLanguage.ChineseSimplified, "Title_ChineseSimplified"), (SystemLanguage.ChineseTraditional, "Title_ChineseTraditional"),
            (SystemLanguage.Japanese, "Title_Japanese"), (SystemLanguage.French, null),
        };
        // Each case reloads the scene and sets the language before the first frame, when the title
        // image is expected to be picked; French matches no case and leaves the title with no
        // sprite.
        foreach (var (language, sprite) in cases)
        {
            Load(true);
            _Data._Instance.UserLanguage = language;
            Engine.Frame();
            Assert.Equal(sprite, Find("Title").GetComponent<Image>().sprite?.name);
        }
    }

    [Fact]
    public void Stage_images_without_sprites_take_the_stage_colour_pair()
    {
        Engine.Frame();
        var normal = Find("Icon_Stage").GetComponent<_Image_Canvas>();
        var heavy = Find("Icon_Stage_Heavy").GetComponent<_Image_Canvas>();
        // These images have no sprites, so the index picks a colour. Stage 3 gives one colour for
        // the normal icon and a darker one for the heavy icon, and index 9 gives white.
        normal._SetImage(3);
        heavy._SetImage(3);
        Assert.Equal(Rgb(77, 167, 234), normal.GetComponent<Image>().color);
        Assert.Equal(Rgb(45, 140, 210), heavy.GetComponent<Image>().color);
        heavy._SetImage(4);
        Assert.Equal(Rgb(231, 163, 65), heavy.GetComponent<Image>().color);
        normal._SetImage(9);
        Assert.Equal(Color.white, normal.GetComponent<Image>().color);
    }

    [Fact]
    public void Sprite_images_swap_and_size_natively_and_the_field_shows_one_child()
    {
        Engine.Frame();
        var icon = Find("Icon_Player").GetComponent<_Image_Canvas>();
        // A sprite image swaps its sprite and takes the sprite's native size, 120 by 120 here.
        icon._SetImage(1);
        Assert.Equal("Prefab_Photo_2_Icon", icon.GetComponent<Image>().sprite.name);
        Assert.Equal(new Vector2(120, 120), ((RectTransform)icon.transform).sizeDelta);

        var deco = Find("Field_Deco");
        // The field shows only the child at the index among its six.
        deco.GetComponent<_Image_Field>()._SetImage(2);
        for (int i = 0; i < 6; i++) Assert.Equal(i == 2, deco.transform.GetChild(i).gameObject.activeSelf);

        Find("Ground").GetComponent<_Image_SpriteRender>()._SetImage(5);
        Assert.Equal("Ground_5", Find("Ground").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Background_applies_the_saved_skins_to_the_scene_at_start()
    {
        // Indices saved before the first frame are applied to the character, both player icons
        // (including the one in the hidden skin menu), the background, fields, stage icon and
        // ground, and the game music starts.
        _Data._Instance.SkinIndex_Player = 4;
        _Data._Instance.SkinIndex_Stage = 5;
        Engine.Frame();
        Assert.Equal("Prefab_Panda_Idle", Find("Character").transform.Find("MainImage").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Prefab_Panda_Icon", Find("Icon_Player").GetComponent<Image>().sprite.name);
        var hiddenIcon = _Main_Manager_4_Object._Instance._MainScene_Menu_Skin.transform.Find("Icon_Player_Skin");
        Assert.Equal("Prefab_Panda_Icon", hiddenIcon.GetComponent<Image>().sprite.name);
        Assert.Equal("Stage_5", Find("BG").GetComponent<SpriteRenderer>().sprite.name);
        for (int i = 0; i < 6; i++) Assert.Equal(i == 5, Find("Fields").transform.GetChild(i).gameObject.activeSelf);
        Assert.Equal(new Color(0, 0, 0, 0.7f), Find("Field").GetComponent<SpriteRenderer>().color);
        Assert.Equal(Rgb(201, 128, 246), Find("Icon_Stage").GetComponent<Image>().color);
        Assert.Equal("Ground_5", Find("Ground").GetComponent<SpriteRenderer>().sprite.name);
        var music = _Manager_2_Sound._Instance.Source_BGM;
        Assert.True(music.isPlaying);
        Assert.Equal("BGM_Game", music.clip.name);

        // Stage 2 gives a white field at the same 0.7 alpha, where stage 5 gave black.
        Load(true);
        _Data._Instance.SkinIndex_Stage = 2;
        Engine.Frame();
        Assert.Equal(new Color(1, 1, 1, 0.7f), Find("Field").GetComponent<SpriteRenderer>().color);
    }
}
