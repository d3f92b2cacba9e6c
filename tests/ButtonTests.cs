/*
 * Presses, drags and releases at screen points to check how the scene's buttons answer: the icon's
 * pressed scale or sprite, whether _CheckTouch reports a touch released inside, the circle
 * button's hit area, the play button's pulse and the reward star's loop and tint.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ButtonTests : SceneTest
{
    [Fact]
    public void Touch_buttons_show_the_press_and_report_a_touch_released_inside()
    {
        Frames(0.5f);
        var option = Find("Button_Option").GetComponent<_Button_Rect>();
        Down(840, 1660);
        Assert.Equal(1.2f, option.Icon.transform.localScale.x, 3);
        // The release is 40 pixels off the press on each axis yet still on the button, so it
        // counts as a touch.
        Up(880, 1700);
        Assert.Equal(1f, option.Icon.transform.localScale.x, 3);
        Assert.True(option._CheckTouch());
        // A reported touch is used up by the first _CheckTouch, so the second call gives false.
        Assert.False(option._CheckTouch());

        // With sprite pairs the stage skin's pair shows the press.
        _Data._Instance.SkinIndex_Stage = 4;
        var skin = Find("Button_Skin").GetComponent<_Button_Rect>();
        Down(240, 1660);
        // The pressed sprite's name carries the stage skin index 4 set above.
        Assert.Equal("Skin_Pressed_4", skin.Icon.sprite.name);
        Up(240, 1660);
        Assert.Equal("Skin_Normal_4", skin.Icon.sprite.name);
        Assert.True(skin._CheckTouch());
    }

    [Fact]
    public void Drag_out_and_back_switches_the_press_and_release_outside_reports_nothing()
    {
        Frames(0.5f);
        var option = Find("Button_Option").GetComponent<_Button_Rect>();
        Down(840, 1660);
        // 60 pixels off the press along y leaves the button, so the press drops and the icon goes
        // back to 1 while the pointer is still down.
        UnityEngine.EventSystems.EventSystem.Drag(new Vector2(840, 1720));
        Assert.False(option.isPress);
        Assert.Equal(1f, option.Icon.transform.localScale.x, 3);
        UnityEngine.EventSystems.EventSystem.Drag(new Vector2(980, 1700));
        Assert.True(option.isPress);
        Assert.Equal(1.2f, option.Icon.transform.localScale.x, 3);
        // Released off the button, so even after the drag back no touch is reported.
        Up(1000, 1660);
        Assert.False(option._CheckTouch());
    }

    [Fact]
    public void Circle_hit_area_follows_width_and_lossy_scale_and_hiding_drops_an_old_touch()
    {
        Frames(0.5f);
        var play = Find("Button_Play").GetComponent<_Button_CirCle>();
        play.isPlayButton = false;
        play.transform.localScale = Vector3.one;
        // Parent scale 0.5 and width 200 make the circle 100 wide on screen, a radius of 50: a
        // release 50 pixels from the centre counts, one 51 pixels away does not.
        play.transform.parent.localScale = new Vector3(0.5f, 0.5f, 1f);
        ((RectTransform)play.transform).sizeDelta = new Vector2(200, 200);
        Engine.Frame();
        var centre = play.transform.position;
        Down(centre.x, centre.y);
        Up(centre.x + 50, centre.y);
        Assert.True(play._CheckTouch());
        Down(centre.x, centre.y);
        Up(centre.x, centre.y - 51);
        Assert.False(play._CheckTouch());

        Down(centre.x, centre.y);
        Up(centre.x, centre.y);
        // Hiding and showing the button again drops the touch it had already completed.
        play.gameObject.SetActive(false);
        play.gameObject.SetActive(true);
        Assert.False(play._CheckTouch());
    }

    [Fact]
    public void Play_button_pulses_between_1_and_1_2_and_holds_while_pressed()
    {
        var play = Find("Button_Play").transform;
        Frames(0.5f);
        // Half a second in, the pulse is midway, near 1.1; the next 60 frames must reach its peak
        // of 1.2, and 0.55 s later it is back near 1.
        Assert.InRange(play.localScale.x, 1.09f, 1.11f);
        float max = 0f;
        for (int i = 0; i < 60; i++) { Engine.Frame(); max = System.Math.Max(max, play.localScale.x); }
        Assert.Equal(1.2f, max, 3);
        Frames(0.55f);
        Assert.InRange(play.localScale.x, 1f, 1.02f);

        // The press freezes the pulse: the scale holds for half a second and moves again only
        // after the release.
        Down(540, 760);
        var held = play.localScale.x;
        Frames(0.5f);
        Assert.Equal(held, play.localScale.x);
        Up(540, 760);
        Frames(0.1f);
        Assert.NotEqual(held, play.localScale.x);
    }

    [Fact]
    public void Reward_star_loops_by_itself_and_a_press_hides_and_resets_it()
    {
        var star = Find("Star").GetComponent<Image>();
        Frames(2.5f);
        Assert.NotEqual(Vector3.zero, star.transform.localEulerAngles);
        Down(840, 360);
        Assert.False(star.enabled);
        Assert.Equal(Vector3.one, star.transform.localScale);
        Assert.Equal(Vector3.zero, star.transform.localEulerAngles);
        Frames(0.5f);
        Assert.Equal(Vector3.one, star.transform.localScale);
        Up(840, 360);
        Assert.True(star.enabled);

        int starts = 0;
        float last = 1f;
        for (int i = 0; i < 60 * 20; i++)
        {
            Engine.Frame();
            var scale = star.transform.localScale.x;
            // A rise from exactly 1 marks the start of a new grow-and-spin cycle; 1200 frames must
            // hold at least two.
            if (last == 1f && scale > 1f) starts++;
            last = scale;
        }
        Assert.True(starts >= 2, "the grow-and-spin loop started " + starts + " times");
    }

    [Fact]
    public void Reward_star_is_dark_while_the_reward_video_timer_runs()
    {
        var button = Find("Button_RewardVideo");
        var star = Find("Star").GetComponent<Image>();
        _Main_Manager_1_Event._Instance.timer_Open_RewardVideo = 5f;
        // Toggled off and on so the button reads the timer again; a running timer darkens the
        // star, a zero timer gives white.
        button.SetActive(false);
        button.SetActive(true);
        Assert.Equal(new Color(45f / 255f, 57f / 255f, 57f / 255f), star.color);
        _Main_Manager_1_Event._Instance.timer_Open_RewardVideo = 0f;
        button.SetActive(false);
        button.SetActive(true);
        Assert.Equal(Color.white, star.color);
    }
}
