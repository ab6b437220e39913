/*
 * Flips the music player's mute together with a flag. At game start, a set flag is applied to the
 * player and the mute toggle, which is off while the music is muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class Music : MonoBehaviour
{
    public UIManager uiManager;
    public AudioSource musicPlayer;

    public bool musicMutedBool;

    public void MuteMusic()
    {
        if (musicMutedBool == false)
        {
            musicPlayer.mute = true;
            musicMutedBool = true;
        }
        else
        {
            musicPlayer.mute = false;
            musicMutedBool = false;
        }
    }

    public void GameStartCheckIfMuted()
    {
        if (musicMutedBool)
        {
            uiManager.musicMuteToggle.isOn = false;
            musicPlayer.mute = true;
            musicMutedBool = true;
        }
    }
}
