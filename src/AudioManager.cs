/*
 * Plays one-shot sound effects through this object's AudioSource and mutes all sound by zeroing
 * the global listener volume; Start applies the saved audio setting.
 */
using UnityEngine;

public class AudioManager : SingletonBehaviour<AudioManager>
{
    public AudioClips Clips;

    void Start()
    {
        SetAudioState(SaveData.AudioEnabled());
    }

    public void PlaySFX(AudioClip clip, float volume = 1f, float pitch = 1f, bool randomizePitch = false)
    {
        AudioSource source = GetComponent<AudioSource>();
        // With randomizePitch, a pitch of 2 lands between 1.8 and 2.2.
        source.pitch = randomizePitch ? pitch * Random.Range(0.9f, 1.1f) : pitch;
        source.PlayOneShot(clip, volume);
    }

    public static void SetAudioState(bool on)
    {
        AudioListener.volume = on ? 1f : 0f;
    }
}
