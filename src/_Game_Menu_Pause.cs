using UnityEngine;

public class _Game_Menu_Pause : MonoBehaviour
{
    /// <summary>Closes the pause menu and the game goes on.</summary>
    public void _Continue()
    {
        gameObject.SetActive(false);
    }
}
