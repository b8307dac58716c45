/*
 * On start, marks the game as launched, initializes the countdown time and loads the Menu scene.
 */
using UnityEngine;

public class Initializer : MonoBehaviour
{
    public static bool GameLaunched { get; set; }

    void Start()
    {
        GameLaunched = true;
        Countdown.InitializeTime();
        SceneHandler.LoadScene("Menu");
    }
}
