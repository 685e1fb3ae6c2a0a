using UnityEngine;

public static class SoundManager
{
    public static void PlaySoundNew(AudioSource source, AudioClip clip)
    {
        source.clip = clip;
        source.Play();
    }
}
