using UnityEngine;

/// <summary>
/// The game's menus: pause and game over.
/// </summary>
public class _Game_Manager_1_Menu : _Singleton<_Game_Manager_1_Menu>
{
    public GameObject Menu_Pause;
    public GameObject Menu_GameOver;
}
