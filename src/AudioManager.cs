/*
 * Stores the last-awoken instance in Instance and plays a sound effect chosen by number: it loads
 * the numbered clip from Resources into the AudioSource required on the same object, then plays
 * it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 播放音效，音效在 Resources/Audio/SoundEffect 下，以编号命名
    /// </summary>
    public void PlaySoundEffect(int id)
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.clip = Resources.Load<AudioClip>("Audio/SoundEffect/" + id);
        audioSource.Play();
    }
}
