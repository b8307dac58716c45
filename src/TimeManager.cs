using UnityEngine;
using System;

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
        // The timestamp is written in the current culture's default format, and Convert.ToDateTime
        // parses it back using the same culture.
        PlayerPrefs.SetString("SuspendTimeStamp", DateTime.UtcNow.ToString());
    }

    private int SecondsBetweenDateTimes(DateTime dt1, DateTime dt2)
    {
        // The value is truncated to whole seconds, and it is negative if the clock has moved back
        // since the save.
        return (int)dt1.Subtract(dt2).TotalSeconds;
    }

    private DateTime ConvertStringToDateTime(string str)
    {
        return Convert.ToDateTime(str);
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
            // On the very first launch no timestamp exists to parse, so the method returns before
            // reading one.
            if(SaveData.IsFirstLaunchTime())
            {
                SaveData.SetFirstLaunch();
                return;
            }

            SecondsSinceSuspend = SecondsBetweenDateTimes(DateTime.UtcNow, ConvertStringToDateTime(PlayerPrefs.GetString("SuspendTimeStamp")));
            OnApplicationUnpaused?.Invoke(SecondsSinceSuspend);

            if (SingletonBehaviour<IngameUIManager>.Instance != null)
            {
                SingletonBehaviour<IngameUIManager>.Instance.ShowWelcomePage();
            }
        }
    }
}
