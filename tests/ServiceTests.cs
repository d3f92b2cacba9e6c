/*
 * Drives the store, ad, analytics and connection-check managers of the loaded main scene through
 * their public calls. It checks the results against in-memory data, PlayerPrefs, the shown banners
 * and ads, and the analytics hit list. Each test gets a freshly loaded scene from the base class,
 * and the offline tests reload it with no network before anything else, so the managers start
 * without a connection. Most tests run one frame first so the scene has started before the
 * managers are called. Purchases are simulated by passing products from the test store to
 * ProcessPurchase, or by giving a product a receipt.
 */
using System.Globalization;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : SceneTest
{
    /// <summary>
    /// Expression-bodied, so each use reads the instance at that moment, including after a Load
    /// inside the test.
    /// </summary>
    static _Manager_4_IAP Iap => _Manager_4_IAP._Instance;
    static _Manager_5_Ads Ads => _Manager_5_Ads._Instance;
    /// <summary>
    /// Looks a product up in the current store by its id; used both to build purchase events and to
    /// give a product a receipt.
    /// </summary>
    static Product Product(string id) => UnityPurchasing.Store.products.WithID(id);

    [Fact]
    public void Store_adds_bought_star_packs_and_refuses_unpaid_ad_removal()
    {
        Engine.Frame();
        Assert.NotNull(Product("da_iap_noad"));
        // The three star packs together add 600 stars, checked both in the data object and in
        // PlayerPrefs, so the purchase must update memory and save.
        Iap.ProcessPurchase(new PurchaseEventArgs(Product("da_iap_star_a")));
        Iap.ProcessPurchase(new PurchaseEventArgs(Product("da_iap_star_b")));
        Iap.ProcessPurchase(new PurchaseEventArgs(Product("da_iap_star_c")));
        Assert.Equal(600, _Data._Instance.Number_Star);
        Assert.Equal(600, PlayerPrefs.GetInt("Number_Star"));

        // Without a receipt the ad-removal purchase is still started (true), but the store refuses
        // it as unpaid, so ads stay on, there is nothing to restore and no Restored key is
        // written.
        Assert.True(Iap.Purchase_RemoveAds());
        Assert.Contains("Store: purchase of da_iap_noad refused, unpaid", Log);
        Assert.False(Iap.Check_AdsRemoved());
        Assert.False(Iap._RestorePurchase());
        Assert.False(PlayerPrefs.HasKey("Restored"));
    }

    [Fact]
    public void A_receipt_restores_ad_removal_and_removes_the_banner()
    {
        Engine.Frame();
        // A banner is shown first so that its removal by the restore can be seen.
        Ads._banner_Start();
        Assert.Single(BannerView.Showing);
        // With a receipt the ad removal counts as owned. The first restore succeeds and takes the
        // banner away, a second restore and a new purchase are refused as already done, and later
        // banner or interstitial requests produce nothing.
        Product("da_iap_noad").GiveReceiptForTest("receipt");
        Assert.True(Iap.Check_AdsRemoved());
        Assert.True(Iap._RestorePurchase());
        Assert.Empty(BannerView.Showing);
        Assert.False(Iap._RestorePurchase());
        Assert.False(Iap.Purchase_RemoveAds());
        Ads._banner_Start();
        Ads._interAd_Request();
        Assert.Empty(BannerView.Showing);
        Assert.True(Ads._interAd_IsNULL());
    }

    [Fact]
    public void Buying_ad_removal_after_the_restore_button_removes_the_banner()
    {
        Engine.Frame();
        Ads._banner_Start();
        Product("da_iap_noad").GiveReceiptForTest("receipt");
        // The RestoreButton key marks that the restore button was pressed; processing the
        // ad-removal purchase afterwards is expected to set Restored, clear that key and remove
        // the banner.
        PlayerPrefs.SetString("RestoreButton", "RestoreButton");
        Iap.ProcessPurchase(new PurchaseEventArgs(Product("da_iap_noad")));
        Assert.True(PlayerPrefs.HasKey("Restored"));
        Assert.False(PlayerPrefs.HasKey("RestoreButton"));
        Assert.Empty(BannerView.Showing);
    }

    [Fact]
    public void Offline_store_and_ads_refuse_and_the_restore_shows_the_internet_popup()
    {
        // Reloads with no reachability, so no store is created and the connection popup is built
        // only when the restore asks for it.
        Load(false);
        Engine.Frame();
        Assert.Null(UnityPurchasing.Store);
        Assert.False(Iap.Check_AdsRemoved());
        Assert.Null(_Manager_9_CheckInternet._Instance.Background);
        Assert.False(Iap._RestorePurchase());
        Assert.True(_Manager_9_CheckInternet._Instance.Background.activeSelf);

        // After 3.5 seconds of frames there is still no banner, and neither ad type can be shown.
        Ads._banner_Start();
        Frames(3.5f);
        Assert.Empty(BannerView.Showing);
        Assert.False(Ads._interAd_Show());
        Assert.False(Ads._video_Show());
    }

    [Fact]
    public void Ads_show_a_banner_an_interstitial_and_a_reward_video_read_once()
    {
        Engine.Frame();
        Assert.True(_Manager_9_CheckInternet._Instance._CheckConnection());
        Ads._banner_Start();
        // A second start does not add a second banner.
        Ads._banner_Start();
        Assert.Single(BannerView.Showing);

        // The first interstitial show is expected to fail and the next to succeed; once the viewer
        // closes it, the ad is gone, not only hidden.
        Assert.False(Ads._interAd_Show());
        Assert.True(Ads._interAd_Show());
        Assert.True(Ads._interAd_IsShowing());
        InterstitialAd.Showing.ViewerCloses();
        Assert.False(Ads._interAd_IsShowing());
        Assert.True(Ads._interAd_IsNULL());

        // While a reward video is showing, another show is refused and the result stays No. The
        // result reads as Success or Skip once after the viewer closes the video, then falls back
        // to No.
        Assert.True(Ads._video_Show());
        Assert.False(Ads._video_Show());
        Assert.Equal(_Enum_RewardVideo.No, Ads._video_Result());
        RewardBasedVideoAd.Instance.ViewerCloses(true);
        Assert.Equal(_Enum_RewardVideo.Success, Ads._video_Result());
        Assert.Equal(_Enum_RewardVideo.No, Ads._video_Result());
        Assert.True(Ads._video_Show());
        Assert.True(RewardBasedVideoAd.Instance.IsShowing);
        RewardBasedVideoAd.Instance.ViewerCloses(false);
        Assert.Equal(_Enum_RewardVideo.Skip, Ads._video_Result());
    }

    [Fact]
    public void Analytics_logs_the_session_and_the_character_and_theme_played()
    {
        var analytics = _Manager_8_GoogleAnalytics._Instance;
        // Hits is the list object itself, so clearing it below empties the analytics record
        // between the two checks.
        var hits = analytics.Analytics.Hits;
        Assert.True(analytics.Analytics.SessionRunning);
        _Data._Instance.SkinIndex_Player = 3;
        _Data._Instance.SkinIndex_Stage = 4;
        // With false, both the player skin and the stage theme are logged (skin 3 gives tigerW,
        // stage 4 goldMt); with true only the character line is logged, and skins 2, 1 and 0 give
        // tiger, photo2 and photo1.
        analytics._LogEvent_Character_Play(false);
        Assert.Equal(new[] { "Character / Play / play tigerW", "Background / Play / theme goldMt" }, hits);
        hits.Clear();
        _Data._Instance.SkinIndex_Player = 2;
        analytics._LogEvent_Character_Play(true);
        _Data._Instance.SkinIndex_Player = 1;
        analytics._LogEvent_Character_Play(true);
        _Data._Instance.SkinIndex_Player = 0;
        analytics._LogEvent_Character_Play(true);
        Assert.Equal(new[] { "Character / Play / play tiger", "Character / Play / play photo2", "Character / Play / play photo1" }, hits);

        // Quitting the application ends the analytics session.
        Application.Quit();
        Assert.False(analytics.Analytics.SessionRunning);
    }

    [Fact]
    public void Play_record_logs_the_round_the_averages_and_the_totals()
    {
        // The invariant culture fixes the comma as the thousands separator in the average time
        // below.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var game = _Game_Data._Instance;
        game.timer_Game = 83.6f;
        game.Number_BonusStar = 3;
        _Game_Manager_3_Item._Instance._Number_getStar = 7;
        game.Number_Get_Item_Shield = 1;
        game.Number_Get_Item_Potion = 2;
        game.Number_Get_Item_Laser = 4;
        var data = _Data._Instance;
        data.TotalTime_Day = 1;
        data.TotalTime_Hour = 1;
        data.TotalTime_Min = 3;
        data.TotalTime_Sec = 7.4f;
        // Stored counters before this round: 2 plays, 30 stars in game, 9 bonus stars.
        PlayerPrefs.SetInt("Number_PlayTime", 2);
        PlayerPrefs.SetInt("Number_GetStar_inGame", 30);
        PlayerPrefs.SetInt("Number_GetStar_Bonus", 9);

        // Worked: play time 83.6 shows as 83s, and the round's stars are 7 + 3 bonus = 10. Plays
        // are 2 + 1 = 3. Total time of 1 day, 1 hour, 3 min and 7.4 s is 90187.4 s, shown as
        // 25:03:07 (24 + 1 hours) and averaged as 90187.4 / 3 = 30,062 s. Average stars are 30 / 3
        // = 10 and bonus 9 / 3 = 3. Total stars are 30 + 9 = 39, the stored counters without this
        // round's 10. The item line shows I-0 because no count for that item is set.
        _Manager_8_GoogleAnalytics._Instance._LogEvent_Play_Record();
        Assert.Equal(new[]
        {
            "Play / One time / one play 83s", "Play / One getstar / one play 10ea", "Play / One get item / S-1_P-2_I-0_L-4",
            "Play / Record avg / avg time 30,062s", "Play / Record avg / avg getstar 10ea", "Play / Record avg / avg timestar 3ea",
            "Play / Record total / total play 3", "Play / Record total / total time 25:03:07", "Play / Record total / total star 39ea",
        }, _Manager_8_GoogleAnalytics._Instance.Analytics.Hits);
    }

    [Fact]
    public void Offline_analytics_logs_nothing()
    {
        // Offline the analytics session never starts, and neither kind of logging adds hits.
        Load(false);
        var analytics = _Manager_8_GoogleAnalytics._Instance;
        Assert.False(analytics.Analytics.SessionRunning);
        analytics._LogEvent_Character_Play(false);
        analytics._LogEvent_Play_Record();
        Assert.Empty(analytics.Analytics.Hits);
    }

    [Fact]
    public void Offline_popup_shows_in_the_users_language_over_an_overlay_canvas_until_closed()
    {
        var canvas = Find("Canvas").GetComponent<Canvas>();
        canvas.renderMode = RenderMode.WorldSpace;
        // Online, the popup check passes without touching the canvas render mode.
        Assert.True(_Manager_9_CheckInternet._Instance._CheckConnection_withPopup());
        Assert.Equal(RenderMode.WorldSpace, canvas.renderMode);

        Load(false);
        _Data._Instance.UserLanguage = SystemLanguage.Korean;
        Frames(0.5f);
        // An exit popup is opened first so that closing the connection popup can be seen to leave
        // it open.
        _Main_Manager_3_Popup._Instance._OpenPopup_9_ExitGame();
        Frames(0.5f);
        var internet = _Manager_9_CheckInternet._Instance;
        canvas = Find("Canvas").GetComponent<Canvas>();
        canvas.renderMode = RenderMode.WorldSpace;
        // Offline the check fails and switches the canvas to screen-space overlay. It places the
        // popup under that canvas, with its text in the user's language, here Korean.
        Assert.False(internet._CheckConnection_withPopup());
        Assert.Equal(RenderMode.ScreenSpaceOverlay, canvas.renderMode);
        var popup = internet.Background;
        Assert.Same(canvas.transform, popup.transform.parent);
        var text = popup.transform.Find("Popup").Find("Text").GetComponent<Text>();
        Assert.StartsWith("네트워크 확인에 실패했습니다.", text.text);

        // Back closes only the connection popup and restores the canvas's earlier render mode.
        Back(0.1f);
        Assert.False(popup.activeSelf);
        Assert.Equal(RenderMode.WorldSpace, canvas.renderMode);
        Assert.NotNull(_Main_Manager_3_Popup._Instance.Popup);

        _Data._Instance.UserLanguage = SystemLanguage.Japanese;
        // A second failure reuses the same popup, moves it to the last child so it draws on top,
        // and rewrites its text for the new language; a tap on screen at 540, 760 also closes it.
        Assert.False(internet._CheckConnection_withPopup());
        Assert.True(popup.activeSelf);
        Assert.Same(popup.transform, canvas.transform.GetChild(canvas.transform.childCount - 1));
        Assert.StartsWith("ネットワークの確認に失敗しました。", text.text);
        Tap(new Vector3(540, 760));
        Frames(0.1f);
        Assert.False(popup.activeSelf);
        Assert.Equal(RenderMode.WorldSpace, canvas.renderMode);
    }
}
