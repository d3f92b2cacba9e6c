/*
 * Popup base that polls its exit button each frame and stores a result. The caller collects that
 * result once through _0_GetResult, which resets it to _0.
 */
using UnityEngine;

public class _Popup : MonoBehaviour
{
    public _Button _0_Button_Exit;

    protected _Enum_Popup_Result _0_Result;

    /// <summary>
    /// _CheckTouch consumes the tap, so each exit press sets the result once.
    /// </summary>
    protected virtual void Update()
    {
        if (_0_Button_Exit._CheckTouch() == true)
        {
            _0_Result = _Enum_Popup_Result._1_Exit;
        }
    }

    public _Enum_Popup_Result _0_GetResult()
    {
        var result = _0_Result;
        _0_Result = _Enum_Popup_Result._0;
        return result;
    }
}
