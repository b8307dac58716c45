/*
 * Counts down to the next free spin in a static value shared by every instance, starting from
 * 14400 seconds. The remaining time is saved to PlayerPrefs when TimeManager reports a pause. On
 * resume it is recomputed by subtracting the seconds spent suspended. Update ticks it down every
 * frame and shows hours, minutes and seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpinnerTimer : MonoBehaviour
{
    public Action OnFreeSpinEnabled;

	public GameObject m_content;

    public Text m_hours;
    public Text m_minutes; 
    public Text m_seconds;

    private static string m_keyID = "SpinnerTimeLeft";
    public static float TimeLeftForSpinInSeconds { get; private set; }
    /// <summary>
    /// Stays true once the count passes zero, since Update keeps subtracting below zero.
    /// </summary>
    public static bool FreeSpinActive => TimeLeftForSpinInSeconds <= 0;

    public static void InitializeTime()
	{
        float secondsSinceSuspend = TimeManager.Instance.SecondsSinceSuspend;
        // With no saved value, the full 14400 seconds is the starting point before the time away
        // is subtracted.
        float timeLeftInSeconds = PlayerPrefs.GetFloat(m_keyID, 14400f);

        TimeLeftForSpinInSeconds = timeLeftInSeconds - secondsSinceSuspend;
    }

    private void OnEnable()
    {
        TimeManager.OnApplicationPaused += OnPause;
        TimeManager.OnApplicationUnpaused += OnUnpause;
    }

    private void OnDisable()
    {
        TimeManager.OnApplicationPaused -= OnPause;
        TimeManager.OnApplicationUnpaused -= OnUnpause;
    }

    public void SetEnabled(bool enabled)
    {
        m_content.SetActive(enabled);
    }

    void OnPause()
    {
        PlayerPrefs.SetFloat(m_keyID, TimeLeftForSpinInSeconds);
    }

    void OnUnpause(int secondsSinceSuspend)
    {
        float timeLeftInSeconds = PlayerPrefs.GetFloat(m_keyID, 14400f);
        TimeLeftForSpinInSeconds = timeLeftInSeconds - secondsSinceSuspend;
    }

    private void Update()
    {
        TimeLeftForSpinInSeconds -= Time.deltaTime;

        // The cast truncates, so 3725.8 seconds shows 1, 2 and 5.
        SetTime((int)TimeLeftForSpinInSeconds);
    }

    public void SetTime(int seconds)
    {
        m_hours.text = TimeFormat.GetTimeAsString(seconds, TimeFormat.Type.Hours);
        m_minutes.text = " " + TimeFormat.GetTimeAsString(seconds, TimeFormat.Type.Minutes);
        m_seconds.text = " " + TimeFormat.GetTimeAsString(seconds, TimeFormat.Type.Seconds);
    }

    public void ResetTimer()
    {
        TimeLeftForSpinInSeconds = 14400f;
        PlayerPrefs.SetFloat(m_keyID, 14400f);
    }

    public static void SetTimerToZero()
	{
        TimeLeftForSpinInSeconds = 0f;
        PlayerPrefs.SetFloat(m_keyID, TimeLeftForSpinInSeconds);
	}
}
