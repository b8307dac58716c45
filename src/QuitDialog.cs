/*
 * Dialog page whose Quit asks the application to exit.
 */
using UnityEngine;

public class QuitDialog : UIPage
{
    public void Quit()
    {
        Application.Quit();
    }
}
