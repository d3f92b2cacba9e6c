/*
 * UI Image that follows a skin selection on Start. The index is the player or stage skin index
 * from _Data, or a language index 0 to 4 for Korean, English, Simplified Chinese, Traditional
 * Chinese and Japanese. With sprites assigned it swaps the sprite by index; without them only
 * stage images change, by recolouring.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Image_Canvas : _Image
{
    public bool isSetNativeSize = true;

    [SerializeField] enum Type_Color
    {
        _1_Normal = 0,
        _2_Heavy = 1
    }
    [SerializeField] Type_Color type_Color = Type_Color._1_Normal;
    protected Image image;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    void Start()
    {
        // -1 means no index applies (Type No or an unlisted language), and Start then does
        // nothing.
        int index = -1;

        //  플레이어 스킨 교체 / 무대 스킨 교체
        if (Type == Type_Skin.Player) index = _Singleton<_Data>._Instance.SkinIndex_Player;

        else if (Type == Type_Skin.Stage) index = _Singleton<_Data>._Instance.SkinIndex_Stage;

        else if(Type == Type_Skin.Language)
        {
            var data = _Singleton<_Data>._Instance;
            if (data == null) return;

            if(data.UserLanguage == SystemLanguage.Korean) index = 0;
            else if(data.UserLanguage == SystemLanguage.English) index = 1;
            else if(data.UserLanguage == SystemLanguage.ChineseSimplified) index = 2;
            else if (data.UserLanguage == SystemLanguage.ChineseTraditional) index = 3;
            else if (data.UserLanguage == SystemLanguage.Japanese) index = 4;
        }

        if (index == -1) return;

        _SetImage(index);
    }

    /// <summary>
    /// When Prefabs_Sprite has entries, index must be within it. SetNativeSize is skipped when
    /// isSetNativeSize is off or the sprite is null.
    /// </summary>
    public override void _SetImage(int index)
    {
        if (Type == Type_Skin.No) return;
        // Fetched here as well in case _SetImage runs before Awake.
        if (image == null) image = GetComponent<Image>();

        if (Prefabs_Sprite.Length == 0)
        {
            //  여기서 1단계(최초우리 모습) / 2단계(도색) / 3단계(디지털) 변환

            //  이미지 색 교체만 구현함
            Color color = Color.white;

            // Stage indexes 0 to 5 each have a normal shade and a darker _2_Heavy shade; for
            // example, index 2 with _2_Heavy gives (214, 93, 84)/255. Other indexes leave the
            // image white, and non-stage types keep their colour.
            if (Type == Type_Skin.Stage)
            {
                switch (index)
                {
                    case 0:        //  최초 우리모습
                        if(type_Color == Type_Color._2_Heavy) color = new Color(75f / 255f, 177f / 255f, 178f / 255f);
                        else color = new Color(103f / 255f, 203f / 255f, 204f / 255f);
                        break;
                    case 1:      //  도색
                        if (type_Color == Type_Color._2_Heavy) color = new Color(45f / 255f, 140f / 255f, 210f / 255f);
                        else color = new Color(77f / 255f, 167f / 255f, 234f / 255f);
                        break;
                    case 2:       //  디지털
                        if (type_Color == Type_Color._2_Heavy) color = new Color(214f / 255f, 93f / 255f, 84f / 255f);
                        else color = new Color(234f / 255f, 113f / 255f, 104f / 255f);
                        break;

                    // Index 3 uses the same shades as index 1.
                    case 3:
                        if (type_Color == Type_Color._2_Heavy) color = new Color(45f / 255f, 140f / 255f, 210f / 255f);
                        else color = new Color(77f / 255f, 167f / 255f, 234f / 255f);
                        break;
                    case 4:
                        if (type_Color == Type_Color._2_Heavy) color = new Color(231f / 255f, 163f / 255f, 65f / 255f);
                        else color = new Color(246f / 255f, 185f / 255f, 68f / 255f);
                        break;
                    case 5:
                        if (type_Color == Type_Color._2_Heavy) color = new Color(155f / 255f, 85f / 255f, 198f / 255f);
                        else color = new Color(201f / 255f, 128f / 255f, 246f / 255f);
                        break;
                }
                image.color = color;
            }

            return;
        }

        //  스킨 교체했을땐스프라이트 바꾸기
        image.sprite = Prefabs_Sprite[index];

        //  버튼이나 커버같은건 native size로 바꾸지 않는다
        if (isSetNativeSize == true && image.sprite != null) image.SetNativeSize();
    }
}
