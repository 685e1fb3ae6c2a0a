/*
 * Holds character voice clips reached through Singleton<ListVoice>.Instance; HandlerPlayer indexes
 * its arrays with 1-based values minus one, and null clips are skipped.
 */
using UnityEngine;
using Core.Model;

public class ListVoice : Singleton<ListVoice>
{
    public AudioSource audioSource;

    [Header("Voice Skill KidGoku")]
    [Space(10)]
    public AudioClip[] voice_Tu;
    public AudioClip[] voice_Skill;
    public AudioClip[] voice_Songoku;
    public AudioClip[] voice_vegeta;
    public AudioClip[] voice_hit;
    public AudioClip[] voice_tuVegeta;

    public void playSound(AudioClip clip)
    {
        if (clip != null)
        {
            SoundManager.PlaySoundNew(audioSource, clip);
        }
    }
}
