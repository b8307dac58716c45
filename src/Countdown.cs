/*
 * Tracks how long the player must wait before a Mars launch and drives the pre-launch timer and
 * tap-to-start display. The remaining time is a static value shared with the static reset methods.
 * It is saved on pause and rebuilt on unpause or InitializeTime by subtracting the seconds spent
 * suspended. Update counts it down every frame and, only in PreLaunch on Mars, shows the timer or
 * the tap prompt and sets CanLaunch. StartCountdown plays a spoken 3-2-1 with sound and then hides
 * the countdown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Countdown : SingletonBehaviour<Countdown>
{

    public GameObject m_countDownContainer;

    public Text m_countdownText;

    public Text m_tapToStart;

    public GameObject m_timerContent;

    public Text m_hours;

    public Text m_minutes;

    public Text m_seconds;

    public Animation m_notifyTimerAnim;

    /// <summary>
    /// Static, so it is shared by every instance and by the static methods. It can go below zero,
    /// because Update keeps subtracting after it reaches zero.
    /// </summary>
    private static float TimeLeftForMarsLaunch;

    public bool CanLaunch { get; private set; }

    /// <summary>
    /// Mars timer
    /// </summary>
    public static void InitializeTime()
    {
        var suspendTime = TimeManager.Instance.SecondsSinceSuspend;
        var cooldownTime = SaveData.GetLaunchCooldown(Planet.Type.Mars);
        // Example: a saved cooldown of 120 and 50 seconds suspended leave 70. With 200 seconds
        // suspended the result is -80, which Update treats as launch allowed.
        TimeLeftForMarsLaunch = cooldownTime - suspendTime;
    }

    void Start()
    {
        if (GameManager.CurrentPlanet.Origin == Planet.Type.Earth)
        {
            m_countDownContainer.SetActive(false);
            m_tapToStart.gameObject.SetActive(true);
            CanLaunch = true;
        }
        else if (GameManager.CurrentPlanet.Origin == Planet.Type.Mars)
        {            
            int launchTimes = SaveData.GetLaunchTimes(Planet.Type.Mars);
            // While fewer than five Mars launches are recorded, the wait is cleared each time the
            // scene starts.
            if (launchTimes < 5)
            {
                TimeLeftForMarsLaunch = 0f;
            }
        }
    }

    void OnEnable()
    {
        TimeManager.OnApplicationPaused += OnPause;
        TimeManager.OnApplicationUnpaused += OnUnpause;
    }

    void OnDisable()
    {
        TimeManager.OnApplicationPaused -= OnPause;
        TimeManager.OnApplicationUnpaused -= OnUnpause;
    }

    void OnPause()
    {
        // Saves the remaining Mars time so OnUnpause or InitializeTime can restore it.
        SaveData.SaveLaunchCooldown(TimeLeftForMarsLaunch, Planet.Type.Mars);
    }

    void OnUnpause(int secondsSinceSuspend)
    {
        //Mars timer
        if (GameManager.CurrentPlanet.Origin == Planet.Type.Mars)
        {
            var cooldownTime = SaveData.GetLaunchCooldown(GameManager.CurrentPlanet.Origin);
            TimeLeftForMarsLaunch = cooldownTime - secondsSinceSuspend;
        }
    }

    void Update()
    {
        //Mars timer
        TimeLeftForMarsLaunch -= Time.deltaTime;

        if (GameManager.State != GameState.PreLaunch)
            return;

        if (GameManager.CurrentPlanet.Origin == Planet.Type.Mars)
        {
            // The cast truncates toward zero, so 59.9 seconds left is shown as 59.
            SetTime((int)TimeLeftForMarsLaunch);
            // Zero or below allows launch, and the timer and the tap prompt are then shown as
            // exact opposites.
            CanLaunch = TimeLeftForMarsLaunch <= 0;
            m_timerContent.SetActive(!CanLaunch);
            m_tapToStart.gameObject.SetActive(CanLaunch);
        }
    }

    public static void ResetMarsLaunchTimer()
    {
        var currentLevel = SaveData.GetFuelStationLevel();
        // The wait comes from a table indexed by the fuel station level, so the level must be a
        // valid index into LaunchWaitTimesMars.
        var newTime = Constants.LaunchWaitTimesMars[currentLevel];
        TimeLeftForMarsLaunch = newTime;
    }

    public static void SetMarsTimerToZero()
    {
        TimeLeftForMarsLaunch = 0f;
        // The zero is also saved so that a later InitializeTime or unpause does not restore the
        // old cooldown.
        SaveData.SaveLaunchCooldown(0f, Planet.Type.Mars);
    }

    public void SetTime(int seconds)
    {
        m_hours.text = TimeFormat.GetTimeAsString(seconds, TimeFormat.Type.Hours);
        m_minutes.text = " " + TimeFormat.GetTimeAsString(seconds, TimeFormat.Type.Minutes);
        m_seconds.text = " " + TimeFormat.GetTimeAsString(seconds, TimeFormat.Type.Seconds);
    }

    public void LaunchFail()
    {
        m_notifyTimerAnim.Play();
    }

    public void StartCountdown()
    {
        StartCoroutine(CountdownSequence());
    }

    IEnumerator CountdownSequence()
    {
        m_timerContent.SetActive(false);        
        m_tapToStart.gameObject.SetActive(false);
        m_countDownContainer.SetActive(true);

        // Three steps of 0.75 seconds give about 2.25 seconds from "3" to the countdown hiding.
        var delay = 0.75f;

        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.countDown03);
        m_countdownText.text = "3";
        yield return new WaitForSeconds(delay);

        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.countDown02);
        m_countdownText.text = "2";
        yield return new WaitForSeconds(delay);
        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.countDown01);
        m_countdownText.text = "1";
        yield return new WaitForSeconds(delay);
        // Only the display is hidden here; starting the actual launch is not part of this
        // sequence.
        m_countDownContainer.SetActive(false);
    }
}
