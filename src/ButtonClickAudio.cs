/*
 * Plays the shared button-click sound on every click of the Button on the same object, adding the
 * listener once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickAudio : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PlayClickAudio);
    }

    void PlayClickAudio()
    {
        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.buttonClick);
    }
}
