/*
 * Shows one modal popup at a time on the main canvas and tracks the player's answer. Each public
 * _OpenPopup method destroys any current popup, instantiates its prefab, switches on one named
 * text child or passes skin data where needed, then calls OpenPopup. OpenPopup places the popup
 * and restarts the open coroutine, which blocks touch, grows the popup, then polls its _Popup
 * component every frame until a result appears. An exit result closes the popup through
 * _3_ClosePopup; any other result stays in Result until a caller takes it with _2_GetResult_YesNo.
 * Other classes read and write Popup, Result and _isOpening directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _Main_Manager_3_Popup : _Singleton<_Main_Manager_3_Popup> {

    Transform canvasTransform;

    [SerializeField]
    GameObject            Prefab_Popup_1_BuySkin;
    [SerializeField]
    GameObject          Prefab_Popup_2_BonusStar;
    [SerializeField]
    GameObject          Prefab_Popup_3_BonusTime;
    [SerializeField]
    GameObject     Prefab_Popup_4_ChallengeSkin;
    [SerializeField]
    GameObject            Prefab_Popup_5_Agree;
    [SerializeField]
    GameObject             Prefab_Popup_6_Exit;
    [SerializeField]
    GameObject Prefab_Popup_7_ChallengeSkin_Open;
    [SerializeField]
    GameObject        Prefab_Popup_8_Stage_Open;
    [SerializeField]
    GameObject          Prefab_Popup_9_ExitGame;


    /// <summary>
    /// Answer of the current popup, where _0 means no answer yet. The open coroutine and outside
    /// classes write it, and _2_GetResult_YesNo hands it out once and then resets it.
    /// </summary>
    public _Enum_Popup_Result Result;


    /// <summary>
    /// The single live popup instance, or null. Every opener destroys the old instance before
    /// replacing it, and other classes test this for null to tell whether a popup is showing.
    /// </summary>
    public GameObject Popup;

    /// <summary>
    /// Star reward shown in the bonus-star popup. A new value from 10 to 20 is drawn only while
    /// this is 0, so repeated openings show the same number until something sets it back to 0.
    /// </summary>
    public int _Number_RewardStar;

    public bool _isOpening;  //팝업 열리는 도중에 예/아니오 체크 막기

    /// <summary>
    /// The running close coroutine. It is non-null from _3_ClosePopup until the shrink finishes,
    /// which turns repeated close calls into no-ops.
    /// </summary>
    IEnumerator Coroutine;
#region  START
    protected override void Awake() {
        base.Awake();
    }
    void Start()
    {
        // OpenPopup reparents every popup under this transform, so popups are expected to open
        // only after Start has run.
        canvasTransform = GameObject.Find("Canvas").transform;
    }
#endregion

    void OpenPopup()
    {
        // Openers instantiate Popup before calling this, so null means there is nothing to show.
        if (Popup == null)
            return;
        
        Result = _Enum_Popup_Result._0;

        //팝업 위치 설정
        Popup.transform.SetParent(canvasTransform);
        // The last sibling is drawn over the other canvas children. The 0.1 scale set next is the
        // size the open coroutine grows from.
        Popup.transform.SetAsLastSibling();
        Popup.transform.localPosition = Vector3.zero;
        //팝업 크기 조절
        Popup.transform.localScale = Vector3.one * 0.1f;

        // A close still running for the replaced popup would shrink and destroy this one instead.
        if (Coroutine != null)
        {
            StopCoroutine(Coroutine);
            Coroutine = null;
        }

        //코루틴 열기
        StopCoroutine("Coroutin_OpenPopup_Handler");
        // Started by name so that the StopCoroutine by name just before it can cancel an open that
        // is still running for an earlier popup.
        StartCoroutine("Coroutin_OpenPopup_Handler");
    }

#region Popup_1_BuySkin  : 캐릭터 스킨 구매
    public void _OpenPopup_1_BuySkin(int index_Skin)
    {
        //기존 팝업 제거
        if (Popup != null)
            Destroy(Popup);

        //팝업 프리팹 생성
        Popup = Instantiate(Prefab_Popup_1_BuySkin);

        //스킨 정보 설정
        Popup.GetComponent<_Popup_1_Agree_2_BuySkin>()._2_Setting(
            _Manager_1_Skin._Instance.GetSkinValue_Player(index_Skin)
        );

        //팝업 열기
        OpenPopup();
    }
#endregion

#region Popup_2_BonusStar : 별 보상받기
    public void _OpenPopup_2_BonusStar_1_MainScene()
    {
        //기존 팝업 제거
        if (Popup != null)
            Destroy(Popup);

        //배율 결정
        if (_Number_RewardStar == 0)
            _Number_RewardStar = Random.Range(10, 21);

        // Both bonus-star openers use the same prefab and differ only in which hidden text child
        // they switch on.
        Popup = Instantiate(Prefab_Popup_2_BonusStar);
        //별 보상 숫자 설정
        Popup.GetComponent<_Popup_1_Agree_1_RewardVideo_2_Star>()._3_SetNumber_BonusStar(_Number_RewardStar);

        //팝업 교체
        Popup.transform.Find("Text_1_MainScen").gameObject.SetActive(true);

        //팝업 열기
        OpenPopup();
    }
    public void _OpenPopup_2_BonusStar_2_Skin()
    {
        //기존 팝업 제거
        if (Popup != null)
            Destroy(Popup);

        //배율 결정
        if (_Number_RewardStar == 0)
            _Number_RewardStar = Random.Range(10, 21);

        Popup = Instantiate(Prefab_Popup_2_BonusStar);
        //별 보상 숫자 설정
        Popup.GetComponent<_Popup_1_Agree_1_RewardVideo_2_Star>()._3_SetNumber_BonusStar(_Number_RewardStar);

        //팝업 교체
        Popup.transform.Find("Text_2_Skin").gameObject.SetActive(true);

        //팝업 열기
        OpenPopup();
    }
#endregion

#region Popup_4_ChallengeSkin : 날개 스킨 도전 (튜토리얼)
    public void _OpenPopup_4_ChallengeSkin(int index_Skin)
    {
        //기존 팝업 제거
        if (Popup != null)
            Destroy(Popup);

        Popup = Instantiate(Prefab_Popup_4_ChallengeSkin);
        //스킨 정보 설정
        Popup.GetComponent<_Popup_2_ChallengeSkin>()._2_Setting(index_Skin);

        //팝업 열기
        OpenPopup();
    }
#endregion

#region Popup_5_Agree : 스테이지 열기 동의
    public void _OpenPopup_5_Agree_1_OpenStage()
    {
        //기존 팝업 제거
        if (Popup != null)
            Destroy(Popup);

        Popup = Instantiate(Prefab_Popup_5_Agree);

        //팝업 교체
        Popup.transform.Find("Text_1_OpenStage").gameObject.SetActive(true);


        //팝업 열기
        OpenPopup();
    }
#endregion

#region Popup_6_Exit : 알림 (예)
    public void _OpenPopup_6_1_Fail_RemoveAds()
    {
        //기존 팝업 제거
        if (Popup != null)
            Destroy(Popup);
        
        // This prefab carries three hidden messages, and each of the three openers activates only
        // the one it names.
        Popup = Instantiate(Prefab_Popup_6_Exit);

        //팝업 교체
        Popup.transform.Find("Text_1_Fail_RemoveAds").gameObject.SetActive(true);

        //팝업 열기
        OpenPopup();
    }
    public void _OpenPopup_6_2_Fail_Restore()
    {
        //기존 팝업 제거
        if (Popup != null)
            Destroy(Popup);
        
        Popup = Instantiate(Prefab_Popup_6_Exit);

        //팝업 교체
        Popup.transform.Find("Text_2_Fail_Restore").gameObject.SetActive(true);

        //팝업 열기
        OpenPopup();
    }
    public void _OpenPopup_6_3_Success_Restore()
    {
        //기존 팝업 제거
        if (Popup != null)
            Destroy(Popup);
        
        Popup = Instantiate(Prefab_Popup_6_Exit);

        //팝업 교체
        Popup.transform.Find("Text_3_Success_Restore").gameObject.SetActive(true);

        //팝업 열기
        OpenPopup();
    }
#endregion

#region Popup_7_ChallengeSkin_Open : 튜토리얼 설명
    public void _OpenPopup_7_ChallengeSkin_Open(int index_Skin, bool EnableExit)
    {
        //기존 팝업 제거
        if (Popup != null)
            Destroy(Popup);

        Popup = Instantiate(Prefab_Popup_7_ChallengeSkin_Open);

        //스킨 정보 설정
        _Popup_2_ChallengeSkin_1_Open Script_ChallengeSkin_Open = Popup.GetComponent<_Popup_2_ChallengeSkin_1_Open>();
        // When EnableExit is false the exit button is hidden, so the player has to answer through
        // the popup's other buttons.
        Script_ChallengeSkin_Open._2_Setting(index_Skin);

        //종료버튼 처리
        if (!EnableExit)
            Script_ChallengeSkin_Open._0_Button_Exit.gameObject.SetActive(false);

        //팝업 열기
        OpenPopup();
    }
#endregion

#region Popup_9_ExitGame : 게임 나가기
    public void _OpenPopup_9_ExitGame()
    {
        //기존 팝업 제거
        if (Popup != null)
            Destroy(Popup);

        Popup = Instantiate(Prefab_Popup_9_ExitGame);

        //팝업 열기
        OpenPopup();
    }
#endregion






    IEnumerator Coroutin_OpenPopup_Handler()
    {
        // Touch stays blocked and the blocker stays dimmed to 70% black for as long as the popup
        // is open; only Coroutin_ClosePopup_Handler restores both.
        _Main_Manager_1_Event._Instance._Event_Touch_Disable();
        _Main_Manager_1_Event._Instance.BlockTouch.color = new Color(0.0f, 0.0f, 0.0f, 0.7f);

        _isOpening = true;
        //팝업 크기 증가
        while (Popup.transform.localScale.x < 1.0f) {
            // Scale grows by 3 per second. From 0.1 it passes 1.0 after about 0.3 s, for example
            // 18 frames at 60 fps adding 0.05 each, and any overshoot is then clamped to exactly
            // 1.
            yield return null;
            Popup.transform.localScale += (Vector3.one * 3) * Time.deltaTime;
        }
        Popup.transform.localScale = Vector3.one;

        //팝업 버튼 가능
        _isOpening = false;

        //팝업 결과 체크
        _Popup Script_Popup = Popup.GetComponent<_Popup>();
        Result = _Enum_Popup_Result._0;
        // Polls once per frame. Because the condition is checked after the yield, a value written
        // from outside during that frame, such as the back key's exit, also ends the loop.
        while (Result == _Enum_Popup_Result._0)
        {
            Result = Script_Popup._0_GetResult();
            yield return null;
        }

        // Only an exit result closes the popup here. Any other answer leaves it on screen for the
        // caller that reads it.
        if(Result == _Enum_Popup_Result._1_Exit)
            _3_ClosePopup();
    }
    public _Enum_Popup_Result _2_GetResult_YesNo()
    {
        // Read-and-clear, so each answer is handed out only once.
        _Enum_Popup_Result result = Result;
        Result = _Enum_Popup_Result._0;
        return result;
    }

    public void _3_ClosePopup()
    {
        if (Coroutine != null)
            return;
        if (Popup == null)
            return;
        
        Coroutine = Coroutin_ClosePopup_Handler();
        StartCoroutine(Coroutine);
    }
    IEnumerator Coroutin_ClosePopup_Handler()
    {
        //팝업 크기 감소
        while (Popup.transform.localScale.x > 0.1f)
        {
            // Shrinks at the same 3 per second, taking about 0.3 s from 1 down to 0.1, before the
            // popup is destroyed.
            yield return null;
            Popup.transform.localScale -= (Vector3.one * 3) * Time.deltaTime;
        }

        //팝업 파괴
        Destroy(Popup);

        // Touch comes back only after the popup is gone.
        _Main_Manager_1_Event._Instance._Event_Touch_Enable();
        _Main_Manager_1_Event._Instance.BlockTouch.color = Color.clear;

        // Clearing this lets the next close start.
        Coroutine = null;
    }
}
