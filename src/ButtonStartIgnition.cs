/*
 * Starts a launch from the current planet. Earth always launches. Mars launches only when the
 * countdown allows it and then resets the Mars timer; otherwise it shows the fuel station hint and
 * a failed launch. Other origins do nothing. A launch also removes this button.
 */
using UnityEngine;

public class ButtonStartIgnition : MonoBehaviour
{
	public void StartIgnition()
	{
		if (GameManager.CurrentPlanet.Origin == Planet.Type.Earth)
		{
			Launch();
		}
		else if (GameManager.CurrentPlanet.Origin == Planet.Type.Mars)
		{
			if (Countdown.Instance.CanLaunch)
			{
				Launch();
				Countdown.ResetMarsLaunchTimer();
			}
			else
			{
				NotifyFuelStation();
			}
		}
	}

	void Launch()
    {
        Rocket.Instance.StartCountdown();
        Countdown.Instance.StartCountdown();

        Destroy(gameObject);
    }

    void NotifyFuelStation()
	{
        ButtonFuelStation fuelStation = FindObjectOfType<ButtonFuelStation>();
        if (fuelStation != null)
        {
            fuelStation.ShowTutorial();
        } 
       
        Countdown.Instance.LaunchFail();
	}
}
