/*
 * Base for skin-dependent images. Type picks which selection drives the image, Prefabs_Sprite
 * holds the candidate sprites, and _SetImage, empty here, applies an index.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Image : MonoBehaviour
{
    public enum Type_Skin
    {
        No = 0,
        Player, //  플레이어 스킨
        Stage,  //  무대 스킨
        Language,  //  언어 팩
    }
    public Type_Skin Type;

    public Sprite[] Prefabs_Sprite;

    public virtual void _SetImage(int index)
    {

    }
}
