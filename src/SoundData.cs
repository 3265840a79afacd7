/*
 * Singleton exposing seven audio clips as public fields, reached through its shared instance.
 */
using UnityEngine;

public class SoundData : Singleton<SoundData> {

    public AudioClip PopupSound;
    public AudioClip OopsSound;
    public AudioClip MissSound;
    public AudioClip GameOverSound;
    public AudioClip FeverModeSound;
    public AudioClip BumpSound;
    public AudioClip RelaySound;
}
