using UnityEngine;
using System;
using System.Globalization;

public class TimeManager : SingletonBehaviour<TimeManager>
{
    public static Action<int> OnApplicationUnpaused;
    public static Action OnApplicationPaused;

    public int SecondsSinceSuspend { get; private set; }

    public override void Awake()
    {
        base.Awake();

        // If no timestamp has been saved yet, SecondsSinceSuspend stays at 0 on first run.
        if (PlayerPrefs.HasKey("SuspendTimeStamp"))
        {
            DateTime suspendTime = ConvertStringToDateTime(PlayerPrefs.GetString("SuspendTimeStamp"));
            SecondsSinceSuspend = SecondsBetweenDateTimes(DateTime.UtcNow, suspendTime);
        }     
    }

    public void SaveCurrentTimeStamp()
    {
        // The timestamp is written in the invariant culture's format, and Convert.ToDateTime parses
        // it back with the same culture, whatever the device's culture is.
        PlayerPrefs.SetString("SuspendTimeStamp", DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
    }

    private int SecondsBetweenDateTimes(DateTime end, DateTime start)
    {
        // The value is truncated to whole seconds, and it is negative if the clock has moved back
        // since the save.
        return (int)end.Subtract(start).TotalSeconds;
    }

    private DateTime ConvertStringToDateTime(string str)
    {
        return Convert.ToDateTime(str, CultureInfo.InvariantCulture);
    }

    public void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            // Listeners are told before the timestamp is saved, so they can store their own state
            // first.
            OnApplicationPaused?.Invoke();
            SaveCurrentTimeStamp();
        }
        else
        {
            // On the very first launch, or before any pause has saved a timestamp, none exists to
            // parse, so the method returns before reading one.
            if(SaveData.IsFirstLaunchTime() || !PlayerPrefs.HasKey("SuspendTimeStamp"))
            {
                SaveData.SetFirstLaunch();
                return;
            }

            SecondsSinceSuspend = SecondsBetweenDateTimes(DateTime.UtcNow, ConvertStringToDateTime(PlayerPrefs.GetString("SuspendTimeStamp")));
            OnApplicationUnpaused?.Invoke(SecondsSinceSuspend);

            if (IngameUIManager.Instance != null)
            {
                IngameUIManager.Instance.ShowWelcomePage();
            }
        }
    }
}
