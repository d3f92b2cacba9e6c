/*
 * Holds scene references to the main-scene menus, the in-game menus, the field objects and two
 * blocking images, which other classes reach through the singleton instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Main_Manager_4_Object : _Singleton<_Main_Manager_4_Object> {

    //MainScene 메뉴
    public GameObject _MainScene_Menu_Option;
    public GameObject _MainScene_Menu_Skin;
    public GameObject _MainScene_Menu_Custom;

    //게임 게임화면
    public GameObject _Game_Menu_Pause;
    public GameObject _Game_Menu_GameOver;
    public GameObject _Game_Posi_Background;
    public GameObject _Game_Field;
    public GameObject _Game_Joystick;


    public Image _Main_BlockScene;
    public Image _Main_BlockTouch;
}
