/*
 * Puts the game music clip on the background source and starts playback.
 */
using UnityEngine;

public class _Manager_2_Sound : _Singleton<_Manager_2_Sound>
{
    public AudioSource Source_BGM;
    public AudioClip Clip_BGM_Game;

    public void RunBGM_Game()
    {
        Source_BGM.clip = Clip_BGM_Game;
        Source_BGM.Play();
    }
}
