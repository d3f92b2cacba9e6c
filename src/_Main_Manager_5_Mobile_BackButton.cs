/*
 * Handles the device back key and decides whether to show a house banner. At start it requests a
 * store page. Only when the reply status is 200 and no popup, main menu or game menu is open does
 * it activate the banner's parent; if that parent is still inactive afterwards, the ad manager's
 * banner starts instead. Every frame, an Escape press goes to the top-most open layer, checked in
 * a fixed order from the connection-error screen down to the main scene, and each handler returns
 * at once, so one press closes one layer. With nothing open, the press shows the exit-game popup.
 */
using UnityEngine;
using System.Collections;
using System;


public class _Main_Manager_5_Mobile_BackButton : MonoBehaviour
{
    [SerializeField]
    _HouseBanner HouseBanner;
    private void Start()
    {
        StartCoroutine(Wait_Itunes());
    }

    IEnumerator Wait_Itunes()
    {
        // Waiting on the nested coroutine means the check below sees the house banner's final
        // state.
        yield return StartCoroutine(TestItunes());

        // An inactive parent means the house banner was not shown, so the regular ad banner
        // starts.
        if (!HouseBanner.transform.parent.gameObject.activeSelf)
        {
            _Manager_5_Ads._Instance._banner_Start();
        }
    }

    public IEnumerator TestItunes() {
		WWW itunes = new WWW("https://itunes.apple.com/app/idYOUR_APP_ID?mt=8");
		float timer = 0.0f;
        while (!itunes.isDone)
        {
            yield return new WaitForSeconds(0.1f);
			// The timer counts polls rather than seconds. It grows by 1 after each 0.1 s wait, so
			// the request is abandoned on the fourth unfinished poll, after about 0.4 s.
			timer++;
			if(timer > 3)
			{
				// Giving up skips the house banner, and Wait_Itunes then starts the ad banner.
				yield break;
			}
        }
        // A failed request, for example offline, has no status line and gives up silently too.
        if (!itunes.responseHeaders.ContainsKey("STATUS"))
            yield break;
        // A status line such as "HTTP/1.1 200 OK" splits on spaces into three parts, and part 1
        // gives the code 200.
        string itunesStatus = itunes.responseHeaders["STATUS"];
        string[] itunesStatusParts = itunesStatus.Split(' ');
        int itunesStatusCode = int.Parse(itunesStatusParts[1]);

        Debug.Log(itunesStatusCode);

        if (itunesStatusCode == 200)
        {
            Debug.Log("정보유효, 하우스 배너 호출");

            //다른 팝업이 활성화되어있을 때 체크
            if (_Main_Manager_3_Popup._Instance.Popup != null)
                yield break;
            
            // The banner is held back while any main-scene menu is open. If the object manager is
            // absent, only the game-menu check below applies.
            _Main_Manager_4_Object _Instance_4 = _Main_Manager_4_Object._Instance;
            if (_Instance_4 != null)
            {
                if (_Instance_4._MainScene_Menu_Custom.activeSelf)
                    yield break;
                
                if (_Instance_4._MainScene_Menu_Option.activeSelf)
                    yield break;
                
                if (_Instance_4._MainScene_Menu_Skin.activeSelf)
                    yield break;
                
                if (_Main_Manager_3_Popup._Instance.Popup != null)
                    yield break;
            }

            // A visible game menu also blocks the banner.
            if (_Game_Manager_1_Menu._Instance != null && _Game_Manager_1_Menu._Instance.gameObject.activeSelf)
                yield break;
            
            // The banner is shown by activating its parent. This is the same state that
            // Wait_Itunes and the back key check.
            HouseBanner.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("정보없음, 하우스 배너 무시");
        }

        yield return null;
    }

    // Update is called once per frame
    void Update()
    {
        //Back 버튼 누를경우, 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //1. 인터넷 에러
            if (_Manager_9_CheckInternet._Instance.Background != null && _Manager_9_CheckInternet._Instance.Background.activeSelf)
            {
                // The connection-error screen comes first. The back key answers it with an exit
                // result and reaches nothing beneath it.
                _Manager_9_CheckInternet._Instance.Result = _Enum_Popup_Result._1_Exit;
                return;
            }
            //2. 팝업창들
            else if (_Main_Manager_3_Popup._Instance.Popup != null)
            {
                //isOpen 체크
                if (_Main_Manager_3_Popup._Instance._isOpening == false)
                    _Main_Manager_3_Popup._Instance.Result = _Enum_Popup_Result._1_Exit;

                // The press is consumed either way, so a press made while the popup is still
                // opening is dropped instead of being passed to the layers below.
                return;
            }

            GameObject MainScene_Data = _MainScene_1_Data._Instance.gameObject;
            // An inactive main-scene data object means the game scene is showing, so the in-game
            // branch handles the press.
            if (!MainScene_Data.activeSelf)
            {
                _Game_Manager_1_Menu _Game_Manager_1_Instance = _Game_Manager_1_Menu._Instance;
                if (_Game_Manager_1_Instance == null)
                    return;
                
                //2. 일시 정지 화면
                if (_Game_Manager_1_Instance.Menu_Pause.activeSelf)
                {
                    // Back on the pause menu resumes play.
                    _Game_Manager_1_Instance.Menu_Pause.GetComponent<_Game_Menu_Pause>()._Continue();
                    return;
                }
                //3. 게임 오버
                else if (_Game_Manager_1_Instance.Menu_GameOver.activeSelf)
                {
                    _Game_Menu_GameOver_0 Script = _Game_Manager_1_Instance.Menu_GameOver.GetComponent<_Game_Menu_GameOver_0>();
                    // On the game-over screen, back first closes the review panel if it is shown,
                    // and otherwise returns to the main scene.
                    if (Script.Review.activeSelf)
                    {
                        Script.Review.SetActive(false);
                        return;
                    }
                    else
                    {
                        Script.Button_GoToMain();
                        return;
                    }
                }
                //4. 애니메이션 재생중이면 종료
                if (Time.timeScale == 0.0f)
                    return;

                //5. 아무 것도 하지 않는다면 일시 정지 팝업 활성화
                _Game_Manager_1_Instance.Menu_Pause.SetActive(true);
                return;
            }

            //6. MainScene 일시 정지 창
            _Main_Manager_4_Object _Instance_4 = _Main_Manager_4_Object._Instance;
            if (_Instance_4 == null)
                return;
            
            if (_Instance_4._MainScene_Menu_Option.activeSelf)
            {
                _MainScene_3_Option Script = _Instance_4._MainScene_Menu_Option.GetComponent<_MainScene_3_Option>();

                // In the option menu, the tutorial panel closes before the menu itself.
                if (Script.Tutorial.activeSelf)
                {
                    Script.Tutorial.SetActive(false);
                    return;
                }
                
                Script.MenuExit();
                return;
            }
            //7. MainScene 스킨 창
            else if (_Instance_4._MainScene_Menu_Skin.activeSelf)
            {
                _MainScene_Skin_0 Script = _Instance_4._MainScene_Menu_Skin.GetComponent<_MainScene_Skin_0>();
                
                // Inside the skin menu the nested panels are checked in order: the bonus-star
                // offer, then the yes/no buy prompt, then the theme panel. The menu itself closes
                // only when none of them is open.
                if (Script.Popup_Theme_BonusStar.transform.parent.gameObject.activeSelf)
                {
                    Script._Button_Theme_Video_BonusStar_Exit();
                    return;
                }
                else if (Script.Popup_Theme_YesNo.transform.parent.gameObject.activeSelf)
                {
                    Script._Button_Theme_Buy_No();
                    return;
                }
                else if (Script.Popup_Theme.transform.parent.gameObject.activeSelf)
                {
                    Script._Button_Exit();
                    return;
                }

                Script.MenuExit();
                return;
            }
            //8. MainScene 캐릭터창
            else if (_Instance_4._MainScene_Menu_Custom.activeSelf)
            {
                _MainScene_Custom_0 Script = _Instance_4._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>();

                Script.MenuExit();
                return;
            }
            //8. MainScene이면 애니메이션 재생중인지 체크
            if (Time.timeScale == 0.0f)
                return;
            
            //9. MainScene 배너
            if (HouseBanner.transform.parent.gameObject.activeSelf)
            {
                // While the banner's coroutine runs, the press is swallowed. Afterwards back uses
                // the banner's exit button if the banner itself is active; an active parent with
                // an inactive banner falls through to the exit popup.
                if (HouseBanner._Cor == null)
                {
                    if(HouseBanner.gameObject.activeSelf)
                    {
                        HouseBanner.Button_Exit();
                        return;
                    }
                }
                else
                    return;
            }

            //9. 아무것도 아니면 메인 팝업 활성화
            _Main_Manager_3_Popup._Instance._OpenPopup_9_ExitGame();
        }
    }
}
