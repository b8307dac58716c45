/*
 * Opens tutorial pages by using the tutorial enum as an index into the page array. Opening one
 * individually also records it as shown, while ShowTutorials opens the HowToPlay page without
 * recording it.
 */
using UnityEngine;

public class TutorialViewer : MonoBehaviour
{
    public enum Tutorial { HowToPlay, WelcomeToMars, MarsUnlock, AccessMars }

    // One page a Tutorial, in the enum's order.
    public TutorialPage[] m_tutorials;

    public void ShowIndividualTutorial(Tutorial tutorial)
    {
        m_tutorials[(int)tutorial].Open();
        SaveData.SetTutorialShown(tutorial);
    }

    public void ShowTutorials()
    {
        m_tutorials[(int)Tutorial.HowToPlay].Open();
    }
}
