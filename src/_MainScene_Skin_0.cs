using UnityEngine;

/// <summary>
/// Skin menu. Each theme popup is shown and hidden through its parent.
/// </summary>
public class _MainScene_Skin_0 : MonoBehaviour
{
    public GameObject Popup_Theme_BonusStar;
    public GameObject Popup_Theme_YesNo;
    public GameObject Popup_Theme;

    public void _Button_Theme_Video_BonusStar_Exit()
    {
        Popup_Theme_BonusStar.transform.parent.gameObject.SetActive(false);
    }

    public void _Button_Theme_Buy_No()
    {
        Popup_Theme_YesNo.transform.parent.gameObject.SetActive(false);
    }

    public void _Button_Exit()
    {
        Popup_Theme.transform.parent.gameObject.SetActive(false);
    }

    public void MenuExit()
    {
        gameObject.SetActive(false);
    }
}
