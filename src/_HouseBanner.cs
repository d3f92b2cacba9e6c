/*
 * Banner panel that pops open with a scale animation when IsFront is set, pulses an inner
 * transform while alive, and closes by shrinking. On close it hides itself and its parent, then
 * calls _banner_Start on the ads manager. Touch input is disabled through the event manager for
 * each open or close animation and enabled again at its end. _Cor marks an open or close in
 * progress, so exit presses during one are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _HouseBanner : MonoBehaviour
{
    [SerializeField] Transform Trf_Scale;
    public IEnumerator _Cor = null;
    [SerializeField] bool IsFront = true;

    void Awake()
    {
        if (Trf_Scale != null)
        {
            StartCoroutine(Coroutine_Scale());
        }

        if(IsFront == true)
        {
            _Cor = Coroutine(true);
            StartCoroutine(_Cor);
        }
    }

    /// <summary>
    /// Pulses Trf_Scale between 1 and 1.05 in 0.5 s legs without end. Adding time_scale to a timer
    /// that ended below zero carries the overshoot: ending at -0.01 makes the next leg 0.49 s,
    /// which keeps the period steady.
    /// </summary>
    IEnumerator Coroutine_Scale()
    {
        yield return null;
        float time_scale = 0.5f;
        float timer = time_scale;
        var scale_speed = new Vector3(0.05f, 0.05f, 0) / time_scale;
        while (true)
        {
            while (timer > 0f)
            {
                yield return null;
                timer -= Time.deltaTime;
                Trf_Scale.localScale += scale_speed * Time.deltaTime;
            }
            Trf_Scale.localScale = new Vector3(1.05f, 1.05f, 1f);
            timer += time_scale;

            while (timer > 0f)
            {
                yield return null;
                timer -= Time.deltaTime;
                Trf_Scale.localScale -= scale_speed * Time.deltaTime;
            }
            Trf_Scale.localScale = Vector3.one;
            timer += time_scale;
        }
    }

    public void Button_Exit()
    {
        if (_Cor != null) return;
        if (IsFront == false) return;

        _Cor = Coroutine(false);
        StartCoroutine(_Cor);
    }

    /// <summary>
    /// Opens a fixed store URL with Application.OpenURL.
    /// </summary>
    public void Button_Link()
    {
        string Link = @"market://details?id=com.example.otherapp";
        Application.OpenURL(Link);
    }

    /// <summary>
    /// Opening goes from 0.01 to 0.5 scale and closing the reverse, over 0.2 s, at 0.49 / 0.2 =
    /// 2.45 per second on x and y. The end scale is set exactly after the loop to remove frame-step
    /// error.
    /// </summary>
    IEnumerator Coroutine(bool isOpen)
    {
        float timer = 0.2f;

        var trf = transform;
        var scale_0 = new Vector3(0.01f, 0.01f, 1);
        var scale_1 = new Vector3(0.5f, 0.5f, 1f);

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();
        Vector3 scale_speed = Vector3.zero;
        if (isOpen == true)
        {
            trf.localScale = scale_0;
            scale_speed = (scale_1 - scale_0) / timer;
        }
        else
        {
            trf.localScale = scale_1;
            scale_speed = (scale_0 - scale_1) / timer;
        }

        yield return null;
        while (timer > 0f)
        {
            yield return null;
            timer -= Time.deltaTime;
            trf.localScale += scale_speed * Time.deltaTime;
        }

        if (isOpen == true)
        {
            trf.localScale = scale_1;
        }
        else
        {
            trf.localScale = scale_0;
        }
        

        // Touch is enabled again and _Cor cleared before the close branch deactivates the object;
        // deactivation stops its coroutines, including the pulse.
        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();
        _Cor = null;

        if (isOpen == false)
        {
            transform.parent.gameObject.SetActive(false);
            gameObject.SetActive(false);

            _Singleton<_Manager_5_Ads>._Instance._banner_Start();

        }
    }
}
