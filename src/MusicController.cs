/*
 * Plays either music or stadium sound on the attached `AudioSource`. Each enable sets the shared
 * instance. `PlayClip` starts playback only when the clip actually changes, so repeated calls
 * don't restart the track.
 */
using UnityEngine;

public class MusicController
    : MonoBehaviour
{
    public static MusicController instance;

    public AudioClip stadium;
    public AudioClip music;

    private void OnEnable()
    {
        instance = this;
    }

    public void PlayMusic()
    {
        PlayClip(music);
    }

    public void PlayStadium()
    {
        PlayClip(stadium);
    }

    private void PlayClip(AudioClip c)
    {
        if (GetComponent<AudioSource>().clip != c)
        {
            GetComponent<AudioSource>().clip = c;
            GetComponent<AudioSource>().Play();
        }
    }
}
