using UnityEngine;
using UnityEngine.UI;

public class _Manager_8_GoogleAnalytics : _Singleton<_Manager_8_GoogleAnalytics>
{
	protected override void Awake()
	{
		base.Awake();

		// Sessions start at Awake and stop at quit only when online.
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return; //인터넷 연결 확인

		Analytics.StartSession();
	}
	void OnApplicationQuit()
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return; //인터넷 연결 확인

		Analytics.StopSession();
	}

	public GoogleAnalyticsV4 Analytics;
	/// <summary>
	/// One builder is reused, so each event overwrites all three fields.
	/// </summary>
	EventHitBuilder logEvent = new EventHitBuilder();
	string Label = string.Empty;

	public void _LogEvent(string Category, string Action, string Label)
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return; //인터넷 연결 확인

		//이벤트 구분 Category, Action, Label
		logEvent.SetEventCategory(Category).SetEventAction(Action).SetEventLabel(Label);

		Analytics.LogEvent(logEvent);
	}

	public void _LogEvent_Character_Play(bool isBonusStage)
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return; //인터넷 연결 확인

		string Label = "play ";

		int index = _Singleton<_Data>._Instance.SkinIndex_Player;
		switch (index)
		{
			case 0: //기본 캐릭터
				Label += "photo1";
				break;
			case 1: //기본 캐릭터
				Label += "photo2";
				break;
			default: //스킨 캐릭터
				// Drops the first 7 characters and lowercases the rest; names shorter than 7
				// throw, and index must be within Skin_Player.
				Label += _Singleton<_Manager_1_Skin>._Instance.Skin_Player[index].Name.Substring(7).ToLower();
				break;
		}

		// Restores the capital W that ToLower removed for this one label.
		if (Label == "play tigerw")
			Label = "play tigerW";

		_LogEvent("Character", //캐릭터 플레이
			"Play", //실행
			Label);

		// Bonus stages log only the character, not the background.
		if (isBonusStage) return;

		//--------------------------------------

		Label = "theme ";

		// Indexes outside 0 to 5 log just "theme ".
		switch (_Singleton<_Data>._Instance.SkinIndex_Stage)
		{
			case 0: //Castle
				Label += "castle";
				break;
			case 1: //Sea
				Label += "sea";
				break;
			case 2: //Temple
				Label += "temple";
				break;
			case 3: //Polar
				Label += "polar";
				break;
			case 4: //GoldenMountain
				Label += "goldMt";
				break;
			case 5: //Space
				Label += "space";
				break;
		}

		_LogEvent("Background", //배경 플레이
			"Play", //실행
			Label);
	}

	public void _LogEvent_Play_Record()
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return; //인터넷 연결 확인

		_Data data = _Singleton<_Data>._Instance;
		_Game_Data game = _Singleton<_Game_Data>._Instance;

		// Counting the current play first keeps the divisor at least 1, so call this once per
		// finished play.
		int numberPlayTime = PlayerPrefs.GetInt("Number_PlayTime", 0);
		numberPlayTime++;
		PlayerPrefs.SetInt("Number_PlayTime", numberPlayTime);

		//한 판 시간
		Label = "one play " + ((int)game.timer_Game).ToString() + "s"; //초
		_LogEvent("Play",
		"One time",
		Label);

		//한 판에 얻은 별 갯수
		Label = "one play " + (game.Number_BonusStar + _Singleton<_Game_Manager_3_Item>._Instance._Number_getStar).ToString() + "ea";
		_LogEvent("Play",
		"One getstar",
		Label);

		//한 판에 아이템 얻은 것 갯수(쉴드, 포션, 얼음, 레이저)
		Label = "S-" + game.Number_Get_Item_Shield.ToString() +
				"_P-" + game.Number_Get_Item_Potion.ToString() +
				"_I-" + game.Number_Get_Item_Ice.ToString() +
				"_L-" + game.Number_Get_Item_Laser.ToString();
		_LogEvent("Play",
		"One get item",
		Label);

		//평균 시간
		Label = "avg time " + (data._GetTotalTime_inSec() / numberPlayTime).ToString("N0") + "s"; //초
		_LogEvent("Play",
		"Record avg",
		Label);

		//평균 얻은 별 갯수
		Label = "avg getstar " + (PlayerPrefs.GetInt("Number_GetStar_inGame", 0) / numberPlayTime).ToString("N0") + "ea";
		_LogEvent("Play",
		"Record avg",
		Label);

		//평균 얻은 보너스 갯수
		Label = "avg timestar " + (PlayerPrefs.GetInt("Number_GetStar_Bonus", 0) / numberPlayTime).ToString("N0") + "ea";
		_LogEvent("Play",
		"Record avg",
		Label);


		//당시까지 총 플레이 횟수
		Label = "total play " + PlayerPrefs.GetInt("Number_PlayTime", 0).ToString();
		_LogEvent("Play",
		"Record total",
		Label);

		//총 플레이 시간
		Label = string.Empty;
		// Days fold into hours, so 1 day 5 hours gives "29"; each part is padded to two digits,
		// and seconds are truncated after the check, so 9.7 gives "09".
		int hour = data.TotalTime_Day * 24 + data.TotalTime_Hour;
		if (hour < 10)
			Label += "0";
		Label += hour.ToString() + ":";

		if (data.TotalTime_Min < 10)
			Label += "0";
		Label += data.TotalTime_Min.ToString() + ":";

		if (data.TotalTime_Sec < 10)
			Label += "0";
		Label += ((int)data.TotalTime_Sec).ToString();
		Label = "total time " + Label; //초
		_LogEvent("Play",
		"Record total",
		Label);

		//당시까지 총 획득한 별 갯수
		Label = "total star " + (PlayerPrefs.GetInt("Number_GetStar_inGame", 0) + PlayerPrefs.GetInt("Number_GetStar_Bonus", 0)).ToString() + "ea";
		_LogEvent("Play",
		"Record total",
		Label);
	}
}
