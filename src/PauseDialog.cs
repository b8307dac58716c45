/*
 * Pause freezes game time and opens the dialog, and Resume undoes both; each one points the back
 * button at the other, so back toggles.
 */
using UnityEngine;

public class PauseDialog : UIPage
{
    public void Pause()
    {
        Time.timeScale = 0f;
        Open();
        IngameUIManager.Instance.BackButtonAction = Resume;
    }

    public void Resume()
    {
        Time.timeScale = 1f;
        Close();
        IngameUIManager.Instance.BackButtonAction = Pause;
    }
}
