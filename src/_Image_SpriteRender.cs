/*
 * SpriteRenderer version of the skin image: _SetImage swaps the sprite by index. It does nothing
 * when Type is No or no sprites are assigned, and index must be within Prefabs_Sprite.
 */
using UnityEngine;

public class _Image_SpriteRender : _Image
{
    SpriteRenderer spRender;

    void Awake()
    {
        spRender = GetComponent<SpriteRenderer>();
    }

    public override void _SetImage(int index)
    {
        if (Type == Type_Skin.No) return;
        if (Prefabs_Sprite.Length == 0) return;
        if (spRender == null) spRender = GetComponent<SpriteRenderer>();

        spRender.sprite = Prefabs_Sprite[index];

    }
}
