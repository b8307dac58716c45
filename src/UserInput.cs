/*
 * Sends each tap during a flight to the rocket as a stage separation, unless input has been
 * switched off, as EndFlight does.
 */
using UnityEngine;

public class UserInput : SingletonBehaviour<UserInput>
{
    bool m_enabled = true;

    public static void SetInput(bool enabled)
    {
        Instance.m_enabled = enabled;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && m_enabled && GameManager.State == GameState.Launch)
        {
            Rocket.Instance.SeparateStage();
        }
    }
}
