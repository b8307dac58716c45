/*
 * Shows the saved best score in a text label. The label is refreshed on Start and each time Show
 * makes the content visible again, while Hide only deactivates the content.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestScoreDisplay : MonoBehaviour
{
    public GameObject m_content;
    public Text m_scoreText;

    private void Start()
    {
        UpdateScoreText();
    }

    public void Hide()
    {
        m_content.SetActive(false);
    }

    public void Show()
    {
        UpdateScoreText();
        m_content.SetActive(true);
    }

    public void UpdateScoreText()
    {
        m_scoreText.text = SaveData.GetBestScore().ToString();
    }
}
