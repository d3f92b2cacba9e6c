/*
 * Popup with an extra agree button. base.Update runs first, so if exit and agree both register in
 * one frame, the agree result wins. With IsExitGamePopup set, agreeing also quits the application.
 */
using UnityEngine;

public class _Popup_1_Agree : _Popup
{
    public _Button _1_Button_Agree;

    [SerializeField] bool IsExitGamePopup = false;

    protected override void Update()
    {
        base.Update();
        _1_Check_Agree();
    }

    protected virtual void _1_Check_Agree()
    {
        if (_1_Button_Agree._CheckTouch() == true)
        {
            _0_Result = _Enum_Popup_Result._2_Agree;

            //  통지서 Popup Game 종료
            if (IsExitGamePopup == true)
            {
                Application.Quit();
            }
        }
    }
}
