/*
 * Holds sound-effect clips reached through Singleton<ListSound>.Instance; playSound skips null
 * clips and passes the others to SoundManager.PlaySoundNew on the shared audioSource.
 */
using UnityEngine;
using Core.Model;

public class ListSound : Singleton<ListSound>
{
    public AudioSource audioSource;

    [Header("Kid Goku")]
    [Space(10)]
    public AudioClip[] Tu_KidGoku;
    public AudioClip[] Skill_KidGoku;
    public AudioClip[] lst_SoundSongoku;
    public AudioClip[] soundUI;
    public AudioClip[] soundHit;
    public AudioClip tele;

    public void playSound(AudioClip clip)
    {
        if (clip != null)
        {
            SoundManager.PlaySoundNew(audioSource, clip);
        }
    }
}
