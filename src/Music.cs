/*
 * Keeps its AudioSource object alive across scene loads; PlayMusic skips an already playing
 * source, so repeated calls never restart the track.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    private AudioSource _audioSource;

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        _audioSource = GetComponent<AudioSource>();
    }

    public void PlayMusic()
    {
        if (_audioSource.isPlaying) return;
        _audioSource.Play();
    }

    public void StopMusic()
    {
        _audioSource.Stop();
    }
}
