using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Custom photo menu. Closing it saves each photo's pose and alpha, and _Setting puts the saved
/// ones back, so the skin displays copy the current photos even while the menu is closed.
/// </summary>
public class _MainScene_Custom_0 : MonoBehaviour
{
    public Image _Photo_0;
    public Image _Photo_1;

    public void MenuExit()
    {
        Save("Photo_0", _Photo_0);
        Save("Photo_1", _Photo_1);

        gameObject.SetActive(false);
    }

    public void _Setting()
    {
        Load("Photo_0", _Photo_0);
        Load("Photo_1", _Photo_1);
    }

    void Save(string key, Image photo)
    {
        var trf = photo.transform;
        PlayerPrefs.SetFloat(key + "_PosX", trf.localPosition.x);
        PlayerPrefs.SetFloat(key + "_PosY", trf.localPosition.y);
        PlayerPrefs.SetFloat(key + "_Rota", trf.localEulerAngles.z);
        PlayerPrefs.SetFloat(key + "_ScaleX", trf.localScale.x);
        PlayerPrefs.SetFloat(key + "_ScaleY", trf.localScale.y);
        PlayerPrefs.SetFloat(key + "_Alpha", photo.color.a);
    }

    void Load(string key, Image photo)
    {
        //저장된 사진이 없으면 그대로
        if (!PlayerPrefs.HasKey(key + "_PosX")) return;

        var trf = photo.transform;
        trf.localPosition = new Vector3(PlayerPrefs.GetFloat(key + "_PosX"), PlayerPrefs.GetFloat(key + "_PosY"), 0f);
        trf.localEulerAngles = new Vector3(0f, 0f, PlayerPrefs.GetFloat(key + "_Rota"));
        trf.localScale = new Vector3(PlayerPrefs.GetFloat(key + "_ScaleX"), PlayerPrefs.GetFloat(key + "_ScaleY"), 1f);

        var color = photo.color;
        color.a = PlayerPrefs.GetFloat(key + "_Alpha");
        photo.color = color;
    }
}
