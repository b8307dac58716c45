/*
 * Switches among three planet icons, keeping exactly one active. On Start it shows a one-time
 * tutorial once Mars is accessible, remembered through a PlayerPrefsX flag. SetPlanet picks the
 * icon from the planet and the display type.
 */
using UnityEngine;

public class ButtonPlanets : MonoBehaviour
{
    public GameObject m_iconEarth;
    public GameObject m_iconMars;
    public GameObject m_iconEuropa;
    public GameObject m_tutorial;

    public enum Type { ChangePlanetButton, PeopleDisplay }

    void Start()
    {
        if (m_tutorial == null)
        {
            return;
        }

        bool marsAccessible = GameManager.IsPlanetAccessible(Planet.Type.Mars);
        // The flag is saved as soon as the tutorial is shown, so it appears at most once across
        // sessions.
        if (marsAccessible && !PlayerPrefsX.GetBool("HasPlanetButtonTutorialShown"))
        {
            m_tutorial.SetActive(true);
            PlayerPrefsX.SetBool("HasPlanetButtonTutorialShown", true);
        }
    }

    public void SetPlanet(Planet.Type planet, Type type)
	{
        // A planet-change button shows the given planet, while a people display shows the next
        // one: Earth gives Mars, and Mars gives Europa. Any other planet value leaves the icons
        // unchanged.
        switch (planet)
        {
            case Planet.Type.Earth:
                switch (type)
                {
                    case Type.ChangePlanetButton:
                        SetIcon(m_iconEarth);
                        break;

                    case Type.PeopleDisplay:
                        SetIcon(m_iconMars);
                        break;
                }
                break;

            case Planet.Type.Mars:
                switch (type)
                {
                    case Type.ChangePlanetButton:
                        SetIcon(m_iconMars);
                        break;

                    case Type.PeopleDisplay:
                        SetIcon(m_iconEuropa);
                        break;
                }
                break;
        }
	}

    void SetIcon(GameObject obj)
	{
        m_iconEarth.SetActive(false);
        m_iconMars.SetActive(false);
        m_iconEuropa.SetActive(false);

        obj.SetActive(true);
	}
}
