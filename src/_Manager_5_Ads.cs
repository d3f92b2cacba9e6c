using UnityEngine;
using GoogleMobileAds.Api;

public class _Manager_5_Ads : _Singleton<_Manager_5_Ads>
{
	private AdRequest Request()
	{
		AdRequest request = null;
		if (!isTest)
			request = new AdRequest.Builder().Build();
		else
			request = new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").AddTestDevice("TEST_DEVICE_ID_3").AddTestDevice("TEST_DEVICE_ID_4").AddTestDevice("TEST_DEVICE_ID_5").AddTestDevice("TEST_DEVICE_ID_6").Build();

		return request;
	}
	private void Start()
	{
		// If offline at start, nothing sets video_Timer_Retry, so rewarded video is never loaded
		// this session.
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return; //인터넷 연결 확인

		string appId = "YOUR_ADMOB_APP_ID";
		MobileAds.Initialize(appId);

		video_Request();
	}

	//유니티 업데이트
	void Update()
	{
		Update_Banner(); //배너 오류 재요청 업데이트
		Update_Video(); //동영상 오류 재요청 업데이트
	}
	void Update_Banner()
	{
		if (banner_Timer_Retry == 0) return; //배너 광고 요청 성공함

		banner_Timer_Retry -= Time.deltaTime;

		if (banner_Timer_Retry > 0) return; //배너 광고 아직 요청 전 임

		// Reset to exactly zero, since a negative leftover would skip the idle check and request
		// every frame; 3 seconds at 60 fps is about 180 frames.
		banner_Timer_Retry = 0;
		banner_Request(); //배너 광고 요청
	}
	void banner_Request()
	{
		// Destroying first keeps at most one BannerView and unhooks its handler.
		banner_Remove(); //배너 광고 제거

		if (!_Manager_9_CheckInternet._Instance._CheckConnection())
		{
			// While the connection check fails, this retries every 3 seconds.
			banner_Timer_Retry = 3; //3초 후 광고 보기 시도
			return; //인터넷 연결 확인
		}

		//광고제거 구입함
		if (PlayerPrefs.HasKey("Restored") && _Manager_4_IAP._Instance.Check_AdsRemoved())
			return;

		//광고 아이디
		string id = banner_ID_Android;
		banner = new BannerView(id, AdSize.SmartBanner, AdPosition.Top);
		banner.OnAdFailedToLoad += banner_ReLoad;

		banner.LoadAd(Request());
	}
	void banner_Remove()
	{
		if (banner == null) return;

		banner.OnAdFailedToLoad -= banner_ReLoad;
		banner.Destroy();
		banner = null;
	}

	void banner_ReLoad(object sender, AdFailedToLoadEventArgs args)
	{
		//3초 후 광고 보기 시도
		banner_Timer_Retry = 3;
	}

	//광고 제거 구입 시 배너 광고 제거
	public void _banner_Remove_Try()
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return; //인터넷 연결 확인

		// Needs both the saved flag and a store receipt, so an offline store keeps ads showing.
		if (!PlayerPrefs.HasKey("Restored")) return; //광고제거 구입 못 함
		if (!_Manager_4_IAP._Instance.Check_AdsRemoved()) return; //광고 제거 구입안함

		banner_Remove();
		// Clearing the timer stops a pending retry from recreating the banner.
		banner_Timer_Retry = 0;
	}

	public void _banner_Start()
	{
		banner_Request();
	}

	public void _interAd_Request()
	{
		// Failed or closed interstitials are destroyed, not retried.
		interAd_Remove();

		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return; //인터넷 연결 확인

		//광고제거 구입함
		if (PlayerPrefs.HasKey("Restored") && _Manager_4_IAP._Instance.Check_AdsRemoved())
			return;

		string id = interAd_ID_Android;

		interAd = new InterstitialAd(id);
		interAd.OnAdClosed += interAd_Closed;
		interAd.OnAdFailedToLoad += interAd_Fail;
		interAd_IsShowing = false;
		interAd.LoadAd(Request());
	}
	void interAd_Remove()
	{
		if (interAd == null) return;

		interAd.OnAdClosed -= interAd_Closed;
		interAd.OnAdFailedToLoad -= interAd_Fail;
		interAd.Destroy();
		interAd = null;
	}
	void interAd_Closed(object sender, System.EventArgs args)
	{
		interAd_IsShowing = false;
		interAd_Remove();
	}
	void interAd_Fail(object sender, AdFailedToLoadEventArgs args)
	{
		interAd_Remove();
	}
	public bool _interAd_Show()
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return false; //인터넷 연결 확인

		if (interAd == null)
		{
			// Starts loading and returns false; callers must try again after it loads.
			_interAd_Request();
			return false;
		}

		//광고제거 구입함
		if (PlayerPrefs.HasKey("Restored") && _Manager_4_IAP._Instance.Check_AdsRemoved())
			return false;

		if (!interAd.IsLoaded()) return false;

		interAd.Show();
		interAd_IsShowing = true;

		return true;
	}

	public bool _interAd_IsShowing()
	{
		return interAd_IsShowing;
	}

	public bool _interAd_IsNULL()
	{
		return interAd == null;
	}

	//영상 업데이트
	void Update_Video()
	{
		if (video_Timer_Retry == 0) return; //영상 요청 성공

		video_Timer_Retry -= Time.deltaTime;

		if (video_Timer_Retry > 0) return; //영상 아직 요청 전임

		video_Timer_Retry = 0;
		video_Request(); //영상 광고 요청
	}

	//동영상 광고 요청
	void video_Request()
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection())
		{
			video_Timer_Retry = 4; //인터넷 연결 확인
			return; 
		}

		// RewardBasedVideoAd.Instance is shared, so handlers are attached once, not on every
		// reload.
		if (video == null)
		{
			video = RewardBasedVideoAd.Instance; //요청 시작
			video.OnAdFailedToLoad += video_ReLoad;
			video.OnAdClosed += video_Closed;
			video.OnAdStarted += video_Start;
			video.OnAdRewarded += video_Reward_Success;
		}

		//광고 아이디
		string id = video_ID_Android;
		video.LoadAd(Request(), id);
	}
	//보상 비디오 광고 보여주기
	public bool _video_Show()
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return false; //인터넷 연결 확인

		if (video == null || !video.IsLoaded())
			return false;

		video_Result = _Enum_RewardVideo.No;
		video.Show();
		return true;
	}
	//보상 영상 결과 가져오기
	public _Enum_RewardVideo _video_Result()
	{
		// Read-and-clear: a second call returns No until another view closes.
		var result = video_Result;
		video_Result = _Enum_RewardVideo.No;
		return result;
	}

	void video_ReLoad(object sender, AdFailedToLoadEventArgs args)
	{
		//4초 후 광고 보기 시도
		video_Timer_Retry = 4;
	}
	//보상 비디오 광고 종료
	void video_Closed(object sender, System.EventArgs args)
	{
		// Success only if OnAdRewarded fired before close; the flag is cleared so the next view
		// starts unrewarded.
		if (video_IsRewarded)
		{
			video_IsRewarded = false;
			video_Result = _Enum_RewardVideo.Success;
		}
		else
			video_Result = _Enum_RewardVideo.Skip;

		// Preloads the next video as soon as this one closes.
		video_Request();
	}
	//보상 비디오 광고 시작
	void video_Start(object sender, System.EventArgs args)
	{
		video_Result = _Enum_RewardVideo.No;
	}
	//보상 비디오 시청 성공
	void video_Reward_Success(object sender, Reward args)
	{
		video_IsRewarded = true;
	}

	bool interAd_IsShowing = false;
	/// <summary>
	/// Serialized and true by default, so test requests are sent unless turned off in the
	/// inspector.
	/// </summary>
	[SerializeField] bool isTest = true;

	BannerView banner = null;
	float banner_Timer_Retry = 0;

	string banner_ID_Android = "YOUR_BANNER_AD_UNIT_ID_ANDROID"; //Banner
	string banner_ID_IOS = "YOUR_BANNER_AD_UNIT_ID_IOS"; //Banner

	//전면 광고 관련 변수
	InterstitialAd interAd = null;

	string interAd_ID_Android = "YOUR_INTERSTITIAL_AD_UNIT_ID_ANDROID"; //Interstitial
	string interAd_ID_IOS = "YOUR_INTERSTITIAL_AD_UNIT_ID_IOS"; //Interstitial

	string video_ID_Android = "YOUR_REWARDED_AD_UNIT_ID_ANDROID"; //RewardedVideo
	string video_ID_IOS = "YOUR_REWARDED_AD_UNIT_ID_IOS"; //RewardedVideo

	RewardBasedVideoAd video = null;
	float video_Timer_Retry = 0;
	_Enum_RewardVideo video_Result = _Enum_RewardVideo.No;
	bool video_IsRewarded = false;
}
