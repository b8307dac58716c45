/*
 * Shows the saved number of people in the rocket beside the current planet's button. UpdateAmount
 * rereads the saved count, so it must run after each change. Hide and Show toggle only the
 * visuals.
 */
using UnityEngine;
using UnityEngine.UI;

public class PeopleDisplay : MonoBehaviour
{
    public GameObject m_visuals;
    public Text m_amountText;
    public ButtonPlanets m_buttonPlanets;

    void Start()
    {
        m_buttonPlanets.SetPlanet(GameManager.CurrentPlanet.Origin, ButtonPlanets.Type.PeopleDisplay);
        UpdateAmount();
    }

    public void Hide()
    {
        m_visuals.SetActive(false);
    }

    public void Show()
    {
        m_visuals.SetActive(true);
    }

    public void UpdateAmount()
    {
        m_amountText.text = ResourceManager.CurrentPeopleInRocket.ToString();
    }
}
