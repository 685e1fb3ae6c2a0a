using UnityEngine;

public class ListSoundEnemy : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] lstSound;

    public void PlaySound(int index)
    {
        SoundManager.PlaySoundNew(audioSource, lstSound[index]);
    }
}
