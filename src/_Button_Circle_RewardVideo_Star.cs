/*
 * Circular button that loops a star animation over Image_Main_RewardButton_Star while it is not
 * pressed. Update starts Coroutine_Animation_Star whenever no run is active and the button is up.
 * The coroutine clears Coroutine at its end, so the next frame starts a fresh run. Pressing, or
 * dragging inside, stops the run, hides the star and resets its scale and rotation. Releasing
 * shows the star again and the animation restarts from the beginning. Enabling and disabling the
 * button set the star's tint.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class _Button_Circle_RewardVideo_Star : _Button_CirCle
{
    public Image Image_Main_RewardButton_Star;

    bool isRunning_Coroutine = false;
    /// <summary>
    /// Holds the running animation; null means no run is active, which Update_Coroutine uses as its
    /// signal to start one.
    /// </summary>
    IEnumerator Coroutine;

    protected override void Update()
    {
        base.Update();
        Update_Coroutine();
    }

    public override void OnPointerDown(PointerEventData touch)
    {
        base.OnPointerDown(touch);

        Image_Main_RewardButton_Star.enabled = false;
        Image_Main_RewardButton_Star.transform.localScale = Vector3.one;
        Image_Main_RewardButton_Star.transform.localRotation = Quaternion.identity;
        if (Coroutine != null)
        {
            StopCoroutine(Coroutine);
            Coroutine = null;
        }
    }

    public override void OnPointerUp(PointerEventData touch)
    {
        base.OnPointerUp(touch);

        Image_Main_RewardButton_Star.enabled = true;
    }

    public override void OnDrag(PointerEventData touch)
    {
        base.OnDrag(touch);

        // isPress here comes from the base drag test, so the star is hidden only while the pointer
        // is inside.
        if (isPress == true)
        {
            Image_Main_RewardButton_Star.enabled = false;
            Image_Main_RewardButton_Star.transform.localScale = Vector3.one;
            Image_Main_RewardButton_Star.transform.localRotation = Quaternion.identity;
            if (Coroutine != null)
            {
                StopCoroutine(Coroutine);
                Coroutine = null;
            }
        }
        else
        {
            Image_Main_RewardButton_Star.enabled = true;
        }
    }

    void Update_Coroutine()
    {
        if (Coroutine != null) return;
        if (isPress == true) return;

        Coroutine = Coroutine_Animation_Star();
        StartCoroutine(Coroutine);
    }

    /// <summary>
    /// Scales 1 to 2, back to 1, then to 2 again, each leg in about 0.5 s; then spins, then shrinks
    /// back to 1. Every loop yields before stepping, so the first change happens one frame after
    /// the start.
    /// </summary>
    IEnumerator Coroutine_Animation_Star()
    {
        var TRF = Image_Main_RewardButton_Star.transform;
        const float Scale_Max = 2f;
        const float Time_Scaling = 0.5f;
        // (2 - 1) / 0.5 gives 2 scale units per second on x and y.
        float Speed = (Scale_Max - 1f) / Time_Scaling;
        float timer = 0f;
        while (timer < Time_Scaling)
        {
            yield return null;
            TRF.localScale += new Vector3(Speed, Speed, 0f) * Time.deltaTime;
            timer += Time.deltaTime;
        }
        TRF.localScale = new Vector3(Scale_Max, Scale_Max, 1f);

        timer = 0f;
        while(timer < Time_Scaling)
        {
            yield return null;
            TRF.localScale -= new Vector3(Speed, Speed, 0f) * Time.deltaTime;
            timer += Time.deltaTime;
        }
        TRF.localScale = Vector3.one;

        timer = 0f;
        while (timer < Time_Scaling)
        {
            yield return null;
            TRF.localScale += new Vector3(Speed, Speed, 0f) * Time.deltaTime;
            timer += Time.deltaTime;
        }
        TRF.localScale = new Vector3(Scale_Max, Scale_Max, 1f);

        float Speed_Angle_Max = 360f;
        float Speed_Angle_Min = 90f;
        float accel_Angle = 180f;
        float Speed_Angle = Speed_Angle_Min;
        timer = 0f;
        // The spin accelerates from 90 to 360 degrees per second at 180 per second squared, which
        // takes about 1.5 s. The timer counts only at full speed, so the full-speed phase lasts
        // about 1 s.
        while (timer <= 1f)
        {
            yield return null;
            float dt = Time.deltaTime;
            TRF.localEulerAngles += new Vector3(0f, 0f, Speed_Angle) * dt;

            if (Speed_Angle < Speed_Angle_Max)
            {
                Speed_Angle += accel_Angle * dt;
                // Clamping to exactly the maximum is what lets the equality test below start the
                // timer.
                if (Speed_Angle >= Speed_Angle_Max)
                    Speed_Angle = Speed_Angle_Max;
            }
            
            if (Speed_Angle == Speed_Angle_Max)
                timer += dt;
        }

        // Decelerates from 360 to 180 degrees per second over about 1 s. The loop ends only
        // because the speed is clamped to exactly 180.
        while (Speed_Angle != 2f * Speed_Angle_Min)
        {
            yield return null;
            float dt = Time.deltaTime;
            TRF.localEulerAngles += new Vector3(0f, 0f, Speed_Angle) * dt;

            if (Speed_Angle > 2f * Speed_Angle_Min)
            {
                Speed_Angle -= accel_Angle * dt;
                if (Speed_Angle <= 2f * Speed_Angle_Min)
                    Speed_Angle = 2f * Speed_Angle_Min;
            }
        }

        // Brings the angle into the 0 to 360 range so the next loop can finish the current turn at
        // 180 degrees per second and land at 0.
        float zRota = TRF.localEulerAngles.z;
        if (zRota < 0f) zRota += 360f;
        else if (zRota > 360f) zRota -= 360f;
        while (zRota < 360f)
        {
            yield return null;
            TRF.localEulerAngles = new Vector3(0f, 0f, zRota);

            float dt = Time.deltaTime;
            zRota += Speed_Angle * dt;
        }
        TRF.localEulerAngles = Vector3.zero;

        timer = 0f;
        while (timer < Time_Scaling)
        {
            yield return null;
            TRF.localScale -= new Vector3(Speed, Speed, 0f) * Time.deltaTime;
            timer += Time.deltaTime;
        }
        TRF.localScale = Vector3.one;

        // Clearing the handle lets Update_Coroutine start the next run.
        Coroutine = null;
    }

    /// <summary>
    /// The tint depends on the event manager: a positive timer_Open_RewardVideo gives the same RGB
    /// that _Set_Color_Disable uses in the skin classes, otherwise white. Nothing changes if the
    /// manager does not exist yet.
    /// </summary>
    private void OnEnable()
    {
        if (_Singleton<_Main_Manager_1_Event>._Instance == null) return;

        if (_Singleton<_Main_Manager_1_Event>._Instance.timer_Open_RewardVideo > 0f)
        {
            Image_Main_RewardButton_Star.color = new Color(45f / 255f, 57f / 255f, 57f / 255f);
        }
        else
        {
            Image_Main_RewardButton_Star.color = Color.white;
        }
    }

    private void OnDisable()
    {
        Image_Main_RewardButton_Star.color = new Color(45f / 255f, 57f / 255f, 57f / 255f);
        // This OnDisable hides _Button's, so it clears the press and touch flags itself.
        isPress = false;
        isTouch = false;

        // The star is reset only when a run was active; otherwise a press or the end of the last
        // run has already returned it to scale 1 and rotation 0.
        if (Coroutine != null)
        {
            StopCoroutine(Coroutine);
            Coroutine = null;
            Image_Main_RewardButton_Star.transform.localScale = Vector3.one;
            Image_Main_RewardButton_Star.transform.localRotation = Quaternion.identity;
        }
    }
}
