/*
 * Loads the scene named Menu, replacing the scene that is currently loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonRestart : MonoBehaviour
{
    public void Restart()
    {
        SceneManager.LoadScene("Menu");
    }
}
