/*
 * Opens popups through the popup manager and checks their growth, text, skin sprite and close, the
 * dark touch blocker behind them, the one-time agree result, the order in which the back key
 * closes layers in the main scene and in a game, the house banner, and the store page check,
 * answered by a local HTTP server with a chosen status and delay.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests : SceneTest
{
    static _Main_Manager_3_Popup Popups => _Main_Manager_3_Popup._Instance;
    static Image Blocker => _Main_Manager_1_Event._Instance.BlockTouch;
    static readonly Vector3 Exit = new Vector3(890, 1210), Agree = new Vector3(540, 760);

    [Fact]
    public void Exit_game_popup_opens_behind_the_dark_blocker_and_its_exit_closes_it()
    {
        Frames(0.5f);
        Popups._OpenPopup_9_ExitGame();
        var popup = Popups.Popup;
        // A popup starts at a tenth of its size with the blocker catching touches and darkened to
        // 70% black, and is moved to the canvas's last child so it is drawn over the rest.
        Assert.Equal(0.1f, popup.transform.localScale.x, 3);
        Assert.True(Popups._isOpening);
        Assert.True(Blocker.raycastTarget);
        Assert.Equal(new Color(0, 0, 0, 0.7f), Blocker.color);
        var canvas = Find("Canvas").transform;
        Assert.Same(canvas.GetChild(canvas.childCount - 1), popup.transform);

        Frames(0.4f);
        Assert.False(Popups._isOpening);
        Assert.Equal(Vector3.one, popup.transform.localScale);
        Tap(Exit);
        // Within half a second of the exit tap the popup is destroyed and the blocker is clear and
        // lets touches through.
        Frames(0.5f);
        Assert.True(popup == null);
        Assert.False(Blocker.raycastTarget);
        Assert.Equal(Color.clear, Blocker.color);
    }

    [Fact]
    public void Each_opener_replaces_the_popup_with_its_own_text_or_data()
    {
        Frames(0.5f);
        var canvas = Find("Canvas").transform;
        // Runs a frame, then checks the popup's prefab, that exactly one Popup_ object is left on
        // the canvas so the new one replaced the old, and optionally the active text child and the
        // skin sprite.
        void Shown(string prefab, string text = null, string skin = null)
        {
            Engine.Frame();
            Assert.Equal(prefab + "(Clone)", Popups.Popup.name);
            Assert.Single(Enumerable.Range(0, canvas.childCount), i => canvas.GetChild(i).name.StartsWith("Popup_"));
            if (text != null) Assert.True(Popups.Popup.transform.Find(text).gameObject.activeSelf);
            if (skin != null) Assert.Equal(skin, Popups.Popup.transform.Find("Image_Skin").GetComponent<Image>().sprite.name);
        }
        Popups._OpenPopup_1_BuySkin(3);
        // The skin index picks the sprite: 3 gives Prefab_TigerW_Idle here, 4 gives
        // Prefab_Panda_Idle and 2 gives Prefab_Tiger_Idle below.
        Shown("Popup_1_BuySkin", skin: "Prefab_TigerW_Idle");
        Popups._OpenPopup_2_BonusStar_1_MainScene();
        Shown("Popup_2_BonusStar", "Text_1_MainScen");
        int stars = Popups._Number_RewardStar;
        // The reward is drawn between 10 and 20 and shown on the popup; the skin variant reuses
        // the same number.
        Assert.InRange(stars, 10, 20);
        Assert.Equal(stars.ToString(), Popups.Popup.GetComponent<_Popup_1_Agree_1_RewardVideo_2_Star>().Text_Number.text);
        Assert.False(Popups.Popup.transform.Find("Text_2_Skin").gameObject.activeSelf);
        Popups._OpenPopup_2_BonusStar_2_Skin();
        Shown("Popup_2_BonusStar", "Text_2_Skin");
        Assert.Equal(stars, Popups._Number_RewardStar);
        Popups._OpenPopup_4_ChallengeSkin(4);
        Shown("Popup_4_ChallengeSkin", skin: "Prefab_Panda_Idle");
        Popups._OpenPopup_5_Agree_1_OpenStage();
        Shown("Popup_5_Agree", "Text_1_OpenStage");
        Popups._OpenPopup_6_1_Fail_RemoveAds();
        Shown("Popup_6_Exit", "Text_1_Fail_RemoveAds");
        Popups._OpenPopup_6_2_Fail_Restore();
        Shown("Popup_6_Exit", "Text_2_Fail_Restore");
        Popups._OpenPopup_6_3_Success_Restore();
        Shown("Popup_6_Exit", "Text_3_Success_Restore");
        Popups._OpenPopup_7_ChallengeSkin_Open(2, false);
        Shown("Popup_7_ChallengeSkin_Open", skin: "Prefab_Tiger_Idle");
        Assert.False(Popups.Popup.transform.Find("Button_Exit").gameObject.activeSelf);
        Popups._OpenPopup_7_ChallengeSkin_Open(2, true);
        Shown("Popup_7_ChallengeSkin_Open");
        Assert.True(Popups.Popup.transform.Find("Button_Exit").gameObject.activeSelf);

        // A replaced popup still grows to full size and closes on its exit.
        Frames(0.5f);
        Assert.Equal(Vector3.one, Popups.Popup.transform.localScale);
        Tap(Exit);
        Frames(0.1f);
        // An opener during the close: the close stops and leaves the new popup to grow and close.
        Popups._OpenPopup_9_ExitGame();
        Frames(0.5f);
        Assert.True(Popups.Popup != null);
        Assert.Equal(Vector3.one, Popups.Popup.transform.localScale);
        Assert.True(Blocker.raycastTarget);
        Tap(Exit);
        Frames(0.5f);
        Assert.True(Popups.Popup == null);
    }

    [Fact]
    public void Agree_is_handed_out_once_and_agree_on_the_exit_game_popup_quits()
    {
        Frames(0.5f);
        Popups._OpenPopup_5_Agree_1_OpenStage();
        Frames(0.5f);
        Tap(Agree);
        Frames(0.1f);
        Assert.Equal(_Enum_Popup_Result._2_Agree, Popups._2_GetResult_YesNo());
        Assert.Equal(_Enum_Popup_Result._0, Popups._2_GetResult_YesNo());
        Assert.False(Application.HasQuit);

        Popups._OpenPopup_9_ExitGame();
        Frames(0.5f);
        Tap(Agree);
        // Agree on the exit game popup quits at once, with no frame run.
        Assert.True(Application.HasQuit);
    }

    [Fact]
    public void Back_key_closes_the_topmost_layer_in_order()
    {
        var objects = _Main_Manager_4_Object._Instance;
        var holder = BannerHolder;
        holder.SetActive(true);
        // Right after the banner holder appears, a back press opens no exit popup; 0.3 s later the
        // next back press hides the holder.
        Back(0.05f);
        Assert.True(Popups.Popup == null);
        Frames(0.3f);
        Back();
        Assert.False(holder.activeSelf);

        // An open popup comes before the menus under it.
        var custom = objects._MainScene_Menu_Custom;
        custom.SetActive(true);
        Popups._OpenPopup_6_1_Fail_RemoveAds();
        // A back press while the popup is still opening is ignored; once it is open, back closes
        // the popup but leaves the menu under it.
        Back(0.05f);
        Assert.True(Popups._isOpening);
        Frames(0.5f);
        Back();
        Assert.True(Popups.Popup == null);
        Assert.True(custom.activeSelf);
        Back();
        Assert.False(custom.activeSelf);

        var skinMenu = objects._MainScene_Menu_Skin;
        var skin = skinMenu.GetComponent<_MainScene_Skin_0>();
        skinMenu.SetActive(true);
        var holders = new[] { skin.Popup_Theme_BonusStar, skin.Popup_Theme_YesNo, skin.Popup_Theme }.Select(p => p.transform.parent.gameObject).ToArray();
        foreach (var h in holders) h.SetActive(true);
        // The skin menu's three popup holders close one per back press, bonus star, then yes-no,
        // then theme: after press i only the holders past i are still up, and the menu stays.
        for (int i = 0; i < 3; i++)
        {
            Back();
            for (int j = 0; j < 3; j++) Assert.Equal(j > i, holders[j].activeSelf);
            Assert.True(skinMenu.activeSelf);
        }
        Back();
        Assert.False(skinMenu.activeSelf);

        var option = objects._MainScene_Menu_Option;
        option.SetActive(true);
        // The first back press only hides the option menu's tutorial; the second closes the menu.
        Back();
        Assert.False(option.GetComponent<_MainScene_3_Option>().Tutorial.activeSelf);
        Assert.True(option.activeSelf);
        Back();
        Assert.False(option.activeSelf);

        Back();
        Assert.Equal("Popup_9_ExitGame(Clone)", Popups.Popup.name);
    }

    [Fact]
    public void Back_key_in_a_game_pauses_continues_and_leaves_game_over()
    {
        Frames(0.5f);
        var objects = _Main_Manager_4_Object._Instance;
        var pause = objects._Game_Menu_Pause;
        var gameOver = objects._Game_Menu_GameOver;
        // The main scene data object is hidden and the pause menu's parent shown, so the scene
        // counts as in a game.
        _MainScene_1_Data._Instance.gameObject.SetActive(false);
        pause.transform.parent.gameObject.SetActive(true);

        // Time at 0 counts as paused, so back leaves the pause menu hidden; at 1 back opens it and
        // the next back closes it.
        Time.timeScale = 0f;
        Back();
        Assert.False(pause.activeSelf);
        Time.timeScale = 1f;
        Back();
        Assert.True(pause.activeSelf);
        Back();
        Assert.False(pause.activeSelf);

        gameOver.SetActive(true);
        var review = gameOver.GetComponent<_Game_Menu_GameOver_0>().Review;
        // On game over, the first back press hides the review prompt; the second leaves the game:
        // game over and the game's menu manager are hidden and the main scene comes back.
        Back();
        Assert.False(review.activeSelf);
        Assert.True(gameOver.activeSelf);
        Back();
        Assert.False(gameOver.activeSelf);
        Assert.False(_Game_Manager_1_Menu._Instance.gameObject.activeSelf);
        Assert.True(_MainScene_1_Data._Instance.gameObject.activeSelf);
    }

    [Fact]
    public void House_banner_opens_pulses_and_its_exit_hides_it_and_starts_the_ad_banner()
    {
        var holder = BannerHolder;
        holder.SetActive(true);
        Engine.Frame();
        var banner = Find("HouseBanner").GetComponent<_HouseBanner>();
        // The banner opens from a scale of 0.01 with the blocker on; an exit pressed then does not
        // stop it reaching 0.5 and freeing the blocker, and the holder stays up.
        Assert.Equal(0.01f, banner.transform.localScale.x, 3);
        Assert.True(Blocker.raycastTarget);
        banner.Button_Exit();
        Frames(0.3f);
        Assert.Equal(0.5f, banner.transform.localScale.x, 3);
        Assert.False(Blocker.raycastTarget);
        Assert.True(holder.activeSelf);

        var pulse = banner.transform.Find("Scale");
        float min = 2f, max = 0f;
        for (int i = 0; i < 90; i++)
        {
            Engine.Frame();
            min = System.Math.Min(min, pulse.localScale.x);
            max = System.Math.Max(max, pulse.localScale.x);
        }
        Assert.Equal(1f, min, 2);
        Assert.Equal(1.05f, max, 3);

        banner.Button_Link();
        Assert.Equal("market://details?id=com.example.otherapp", Application.LastURL);

        // The ad banner starts only when the house banner's close ends: mid-shrink the blocker is
        // still on, and 0.3 s after the exit the holder and banner are hidden and one ad banner
        // shows.
        Assert.Empty(GoogleMobileAds.Api.BannerView.Showing);
        banner.Button_Exit();
        Frames(0.1f);
        Assert.InRange(banner.transform.localScale.x, 0.01f, 0.4f);
        Assert.True(Blocker.raycastTarget);
        Frames(0.2f);
        Assert.False(holder.activeSelf);
        Assert.False(banner.gameObject.activeSelf);
        Assert.False(Blocker.raycastTarget);
        Assert.Single(GoogleMobileAds.Api.BannerView.Showing);
    }

    /// <summary>A server on this machine answering every request with that status after that delay.</summary>
    static HttpListener Serve(int status, int delay)
    {
        // The test thread sleeps between frames; spare pool threads keep the request from waiting on it.
        ThreadPool.SetMinThreads(16, 16);
        // Binding port 0 lets the system pick a free port; the probe is stopped so HttpListener
        // can take the same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Task.Run(async () =>
        {
            try
            {
                // Answers requests one at a time until the listener is disposed; GetContextAsync
                // then throws and the catch ends the loop.
                while (true)
                {
                    var context = await listener.GetContextAsync();
                    await Task.Delay(delay);
                    context.Response.StatusCode = status;
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        });
        Environment.SetEnvironmentVariable("UNITY_WWW_SERVER", $"http://127.0.0.1:{port}");
        return listener;
    }

    /// <summary>Runs the store page check in frames paced to real time, with the banner's holder hidden first.</summary>
    bool StorePageShowsBanner(int status, int delay, Action before = null)
    {
        Load(true);
        Frames(0.5f);
        var holder = BannerHolder;
        holder.SetActive(false);
        before?.Invoke();
        Log.Clear();
        using var server = Serve(status, delay);
        // Blocks until a first request through the redirect has been answered, before the check
        // starts.
        var warm = new WWW("https://example.com/warm");
        while (!warm.isDone) Thread.Sleep(10);
        var backButton = Find("_Main_Manager_5_Mobile_BackButton").GetComponent<_Main_Manager_5_Mobile_BackButton>();
        backButton.StartCoroutine(backButton.TestItunes());
        // 90 frames with 25 ms sleeps between them give the background request over two seconds of
        // real time to finish.
        PacedFrames();
        return holder.activeSelf;
    }

    static void PacedFrames()
    {
        for (int i = 0; i < 90; i++) { Engine.Frame(); Thread.Sleep(25); }
    }

    [Fact]
    public void Scene_start_checks_the_store_page_and_starts_the_ad_banner_unless_the_house_banner_shows()
    {
        // The check the scene runs at start, with no server of this test's own, ends with the
        // house banner hidden and one ad banner showing.
        PacedFrames();
        Assert.False(BannerHolder.activeSelf);
        Assert.Single(GoogleMobileAds.Api.BannerView.Showing);

        // After a reload, with a server answering 200 at once, the house banner shows and no ad
        // banner starts.
        Load(true);
        using var server = Serve(200, 0);
        PacedFrames();
        Assert.True(BannerHolder.activeSelf);
        Assert.Empty(GoogleMobileAds.Api.BannerView.Showing);
    }

    [Fact]
    public void Store_page_check_shows_the_house_banner_only_on_a_200_answer_with_nothing_else_up()
    {
        Assert.True(StorePageShowsBanner(200, 0), string.Join("|", Log));
        Assert.Contains("200", Log);
        Assert.False(StorePageShowsBanner(200, 0, () => Popups._OpenPopup_6_1_Fail_RemoveAds()));
        Assert.False(StorePageShowsBanner(200, 0, () => _Main_Manager_4_Object._Instance._MainScene_Menu_Skin.SetActive(true)));
        Assert.False(StorePageShowsBanner(404, 0));
        Assert.Contains("404", Log);
        // Delayed 1.2 s, the answer would still fall within the 2.25 s the paced frames sleep, yet
        // nothing shows and nothing is logged, so the check gives up on it before then.
        Assert.False(StorePageShowsBanner(200, 1200));
        Assert.Empty(Log);
    }
}
