/*
 * Plays short clips through a single AudioSource and keeps a mute flag in step with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sounds : MonoBehaviour
{
    public UIManager uiManager;
    public AudioSource soundPlayer;
    public AudioClip[] sound;

    public bool soundMutedBool;

    /// <summary>
    /// Flips the flag and the source's mute together, so the two agree after each call.
    /// </summary>
    public void MuteSound()
    {
        if (soundMutedBool == false)
        {
            soundPlayer.mute = true;
            soundMutedBool = true;
        }
        else
        {
            soundPlayer.mute = false;
            soundMutedBool = false;
        }
    }

    /// <summary>
    /// Reapplies a stored mute at start; the toggle is set off when sound is muted, so off means
    /// muted.
    /// </summary>
    public void GameStartCheckIfMuted()
    {
        if (soundMutedBool)
        {
            uiManager.soundMuteToggle.isOn = false;
            soundPlayer.mute = true;
            soundMutedBool = true;
        }
    }

    /// <summary>
    /// Setting the clip and calling Play stops whatever this source was playing, so only one sound
    /// plays at a time.
    /// </summary>
    public void Sound0()
    {
        soundPlayer.clip = sound[0];
        soundPlayer.Play();
    }

    public void Sound1()
    {
        soundPlayer.clip = sound[1];
        soundPlayer.Play();
    }

    public void Sound2()
    {
        soundPlayer.clip = sound[2];
        soundPlayer.Play();
    }

    public void Sound3()
    {
        soundPlayer.clip = sound[3];
        soundPlayer.Play();
    }
}
