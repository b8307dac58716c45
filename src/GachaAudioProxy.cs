/*
 * Plays the gacha scroll tick, stop and win clips through AudioManager at fixed volumes of 0.6,
 * 0.6 and 0.65, using parameterless public methods that other components can call.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaAudioProxy : MonoBehaviour {
    public void PlayAudio()
    {
        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.gachaScrollTick, 0.6f);
    }

    public void PlayEnd()
    {
        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.stopGacha, 0.6f);
    }

    public void PlayReward()
    {
        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.gachaWin, 0.65f);
    }
}
