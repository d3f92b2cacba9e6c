using UnityEngine;

public class _Game_Menu_GameOver_0 : MonoBehaviour
{
    public GameObject Review;

    /// <summary>Closes the game over menu and the game, and shows the main screen again.</summary>
    public void Button_GoToMain()
    {
        gameObject.SetActive(false);
        _Game_Manager_1_Menu._Instance.gameObject.SetActive(false);
        _MainScene_1_Data._Instance.gameObject.SetActive(true);
    }
}
