/*
 * Main menu page. It shows the current planet's button, the equipped rocket skin's icon and the
 * best-score display. It closes itself and hides the score when the countdown starts, and it shows
 * the score again after an explosion or a peak. After a landing it reveals extra buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPage : UIPage
{
    public ButtonPlanets m_buttonPlanets;
    public Image m_customizationIcon;
    public BestScoreDisplay m_bestScoreDisplay;
    public GameObject[] m_afterLandingButtons;

    // Public: purchases run it again to refresh the page.
    public void Start()
    {
        m_buttonPlanets.SetPlanet(GameManager.CurrentPlanet.Origin, ButtonPlanets.Type.ChangePlanetButton);
        UpdateCustomizationIcon();
    }

    // The icon follows an item equipped while the page was away.
    public override void Open()
    {
        base.Open();
        UpdateCustomizationIcon();
    }

    public void UpdateCustomizationIcon()
    {
        // A missing or unknown saved name falls back to the free first item.
        m_customizationIcon.sprite = SaveData.GetLastUsedCustomizationItem().Sprite;
    }

    public void OnStartCountdown()
    {
        Close();
        m_bestScoreDisplay.Hide();
    }

    public void OnPeakAchieved()
    {
        m_bestScoreDisplay.Show();
    }

    public void OnExplosion()
    {
        m_bestScoreDisplay.Show();
    }

    public void SetButtonsAfterLanding()
    {
        for (int i = 0; i < m_afterLandingButtons.Length; i++)
        {
            m_afterLandingButtons[i].SetActive(true);
        }
    }
}
