/*
 * Plays three assigned clips as one-shots on one AudioSource. instance holds the component that
 * awoke last, so callers need no reference.
 */
using UnityEngine;

public class Dradetix_SoundManager : MonoBehaviour
{
    public static Dradetix_SoundManager instance;

    public AudioSource _audio;
    public AudioClip _clickSnd;
    public AudioClip _successSnd;
    public AudioClip _resultStarSnd;

    void Awake()
    {
        instance = this;
    }

    public void ClickSnd()
    {
        _audio.PlayOneShot(_clickSnd);
    }

    public void SuccessSnd()
    {
        _audio.PlayOneShot(_successSnd);
    }

    public void ResultStarSnd()
    {
        _audio.PlayOneShot(_resultStarSnd);
    }
}
