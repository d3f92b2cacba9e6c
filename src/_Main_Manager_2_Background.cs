using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Applies the saved player and stage skins to the main scene: game objects, background sprite,
/// field objects and every skinned UI image.
/// </summary>
public class _Main_Manager_2_Background : _Singleton<_Main_Manager_2_Background>
{
    //스킨 적용 컴포넌트
    public _Character_Skin_SpriteRenderer _Skin_Player;


    //****************************************************************//

    [SerializeField] private GameObject[] Hierarchy_Field_Component;

    [SerializeField] private SpriteRenderer SpRend_Field;
    [SerializeField] private SpriteRenderer SpRend_BG;

    //****************************************************************//

    Rect canvasRect;

    List<_Image> listImage_Player = new List<_Image>();
    List<_Image> listImage_Stage = new List<_Image>();

    //캔버스 사이즈 & 배경
    private void Start()
    {
        //캔버스 Rect정보 저장
        canvasRect = GameObject.Find("Canvas").GetComponent<RectTransform>().rect;

        //플레이어 스킨 적용
        SetSkin_Player();

        //배경화면 설정
        SetSkin_BG();
    }


    public void SetSkin_Player()
    {
        //게임오브젝트 전체 스킨 설정
        _Skin_Player._Set();

        //이미지 전체 스킨 설정
        SetIcon_Player();
    }
    public void SetIcon_Player()
    {
        //캐릭터 아이콘 리스트 설정
        if (listImage_Player.Count == 0)
        {
            // FindObjectsOfTypeAll also returns inactive objects and assets, so icons in hidden
            // menus get skinned too. The scan runs only while the list is empty, so images created
            // later are never picked up.
            _Image[] arrayImage = Resources.FindObjectsOfTypeAll(typeof(_Image)) as _Image[];

            //레이어 이미지 리스트
            for (int i = 0; i < arrayImage.Length; i++)
            {
                if (arrayImage[i].Type == _Image.Type_Skin.Player)
                    listImage_Player.Add(arrayImage[i]);
            }
        }

        //캐릭터 아이콘 전체 스킨 설정
        int index = _Data._Instance.SkinIndex_Player;
        // Every cached icon gets the same index; an index outside an image's own range is not
        // checked here.
        for (int i = 0; i < listImage_Player.Count; i++)
            listImage_Player[i]._SetImage(index);
    }

    public void SetSkin_BG()
    {
        _Manager_1_Skin manager_Skin = _Manager_1_Skin._Instance;
        int stageIndex = _Data._Instance.SkinIndex_Stage;

        //배경화면 설정
        SpRend_BG.sprite = manager_Skin.Skin_Stage[stageIndex].Prefab_Sprite_Stage;

        //필드 오브젝트 설정
        for (int i = 0; i < Hierarchy_Field_Component.Length; i++)
            Hierarchy_Field_Component[i].SetActive(false);
        // Assumes one field object per stage, ordered by stage index; a stage index beyond the
        // array throws here after all fields were already switched off.
        Hierarchy_Field_Component[stageIndex].SetActive(true);

        //필드 색상 설정
        if (stageIndex == 5)
        {
            // Stage 5 gets a dark translucent field tint, every other stage a white one; both keep
            // alpha at 0.7.
            SpRend_Field.color = new Color(0, 0, 0, 0.7f);
        }
        else
        {
            SpRend_Field.color = new Color(1, 1, 1, 0.7f);
        }

        //BGM 시작
        _Singleton<_Manager_2_Sound>._Instance.RunBGM_Game();

        //이미지 전체 스킨 설정
        SetIcon_Stage();
    }
    public void SetIcon_Stage()
    {
        //스테이지 아이콘 리스트 설정
        if (listImage_Stage.Count == 0)
        {
            // Same cached scan as the player icons, filtered to stage-type images instead.
            _Image[] arrayImage = Resources.FindObjectsOfTypeAll(typeof(_Image)) as _Image[];

            //레이어 이미지 리스트
            for (int i = 0; i < arrayImage.Length; i++)
            {
                if (arrayImage[i].Type == _Image.Type_Skin.Stage)
                    listImage_Stage.Add(arrayImage[i]);
            }
        }

        //스테이지 아이콘 전체 스킨 설정
        int index = _Data._Instance.SkinIndex_Stage;
        for (int i = 0; i < listImage_Stage.Count; i++)
            listImage_Stage[i]._SetImage(index);
    }
}
