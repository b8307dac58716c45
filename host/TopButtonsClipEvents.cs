using UnityEngine;

/// <summary>
/// Does what the top buttons' clips do in the engine: Disappear takes the buttons off the screen
/// at its end, Appear brings them back at its start.
/// </summary>
public class TopButtonsClipEvents : MonoBehaviour
{
    public GameObject[] m_buttons;

    public void HideButtons()
    {
        SetButtonsActive(false);
    }

    public void ShowButtons()
    {
        SetButtonsActive(true);
    }

    private void SetButtonsActive(bool active)
    {
        foreach (GameObject button in m_buttons)
        {
            button.SetActive(active);
        }
    }
}
