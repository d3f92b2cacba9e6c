/*
 * Tracks network reachability and, when asked, shows a popup that stays until the user answers it.
 * Other managers call _CheckConnection before network work, and _CheckConnection_withPopup when
 * the user should be told about a failure. The popup check starts at most one popup coroutine at a
 * time, tracked by the Coroutine field, and a world-space canvas is switched to overlay while it
 * shows, then switched back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _Manager_9_CheckInternet : _Singleton<_Manager_9_CheckInternet>
{
	protected override void Awake()
	{
		base.Awake();

		if (Application.internetReachability == NetworkReachability.NotReachable) isConnected = false; //인터넷 연결 끊어짐
		else isConnected = true; //인터넷 연결 됨
	}

	/// <summary> 인터넷 연결 체크</summary>
	public bool _CheckConnection()
	{
		// Only Awake sets isConnected to true, so once a check fails it stays false for the rest
		// of this object's life.
		if (!isConnected) return false; //연결 안 됨

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			isConnected = false; //인터넷 연결 끊어짐

			return false;
		}

		return true; //인터넷 연결 됨
	}
	/// <summary> 인터넷 연결 체크 + 되지 않았으면 팝업창 보여주기</summary>
	public bool _CheckConnection_withPopup()
	{
		if (canvas == null)
			canvas = GameObject.Find("Canvas").GetComponent<Canvas>();

		// This local hides the field of the same name.
		bool isConnected = _CheckConnection();
		// isGameOver is reset only when no popup is running, so a running popup still restores the
		// canvas mode when it closes.
		if (Coroutine == null)
			isGameOver = false;
		if (canvas.renderMode == RenderMode.WorldSpace && !isConnected)
		{
			isGameOver = true;
			canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		}

		if (!isConnected)
			if (Coroutine == null)
			{
				Coroutine = Coroutine_Popup();
				StartCoroutine(Coroutine);
			}
		return isConnected;
	}
	IEnumerator Coroutine_Popup()
	{
		if (Background == null)
		{
			// The first popup is placed under the Canvas found by name, with its local transform
			// reset.
			Background = Instantiate(Prefab_Popup_NotReachable_Internet);
			Background.transform.SetParent(GameObject.Find("Canvas").transform);
			Background.transform.localPosition = Vector3.zero;
			Background.transform.localScale = Vector3.one;
			Background.transform.localRotation = Quaternion.identity;
		}
		else
		{
			// A reused popup is moved to the last sibling so it draws above the other canvas
			// children.
			Background.transform.SetAsLastSibling(); //우선순위를 맨 앞으로
			Background.SetActive(true);
		}

		if (popup == null)
			popup = Background.transform.Find("Popup").GetComponent<_Popup>();

		var text = popup.transform.Find("Text").GetComponent<Text>();
		// Languages not listed here keep the prefab's text.
		switch (_Singleton<_Data>._Instance.UserLanguage)
		{
			case SystemLanguage.Korean:
				text.text = "네트워크 확인에 실패했습니다.\n원활한 이용을 위해 네트워크 연결 후 게임을 재 실행해주세요.";
				break;
			case SystemLanguage.English:
				text.text = "Unable to verify network.\nFor best results, please connect to a network and restart the game.";
				break;
			case SystemLanguage.ChineseSimplified:
				text.text = "网路连线状态确认失败。\n为了能使游戏更顺畅地进行，请连结网路后再进行游戏。";
				break;
			case SystemLanguage.ChineseTraditional:
				text.text = "網路連線狀態確認失敗。\n為了能使遊戲更順暢地進行，請連結網路後再進行遊戲。";
				break;
			case SystemLanguage.Japanese:
				text.text = "ネットワークの確認に失敗しました。\n円滑なご利用のためネットワークに接続後ゲームを再起動してください。";
				break;
		}

		Result = _Enum_Popup_Result._0;
		// Polls once per frame until the popup returns a result other than _0.
		while (Result == _Enum_Popup_Result._0)
		{
			Result = popup._0_GetResult();
			yield return null;	//한 프레임만 쉬고 다시 할 일하기
		}

		Background.SetActive(false);

		if (isGameOver)
		{
			isGameOver = false;
			canvas.renderMode = RenderMode.WorldSpace;
		}

		// Clearing this lets a later failed check open the popup again.
		Coroutine = null;
	}

	/// <summary> 인터넷 연결 확인용</summary>
	private bool isConnected;

	/// <summary> 인터넷 연결 끊겼을 때 작동하는 팝업</summary>
	IEnumerator Coroutine = null;
	public GameObject Prefab_Popup_NotReachable_Internet;
	bool isGameOver = false;
	Canvas canvas = null;
	public GameObject Background = null; //팝업 창
	_Popup popup = null;
	public _Enum_Popup_Result Result = _Enum_Popup_Result._0;
}
