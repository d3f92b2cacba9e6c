using UnityEngine;

/// <summary>
/// Sprites of every player skin and stage skin, by skin index.
/// </summary>
public class _Manager_1_Skin : _Singleton<_Manager_1_Skin>
{
    [System.Serializable] public class class_Skin_Player
    {
        public string Name;
        public Sprite Prefab_Sprite_Idle;
        public Sprite Prefab_Sprite_Potion;
        public Sprite Prefab_Sprite_HighScore;
        public Sprite Prefab_Sprite_Dead;
    }
    public class_Skin_Player[] Skin_Player;

    [System.Serializable] public class class_Skin_Stage
    {
        public Sprite Prefab_Sprite_Stage;
    }
    public class_Skin_Stage[] Skin_Stage;

    public class_Skin_Player GetSkinValue_Player(int index)
    {
        return Skin_Player[index];
    }
}
