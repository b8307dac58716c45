/*
 * Drives the fuel station upgrade button away from Earth. Start sets the price text, tint and
 * interactability from affordability, and hides the button at the last upgrade level. Buy charges
 * the price, saves the next level, applies it to the FuelStation and zeroes the Mars launch timer.
 * ShowTutorial displays a hint for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonFuelStation : MonoBehaviour
{
    public Text m_priceText;
    public Image m_coinIcon;
    public Image m_stationIcon;
    public Color m_textDisabledColor;
    public Color m_iconDisabledColor;
    public Color m_textEnabledColor;

    Button m_button;
    public Color m_disabledColor;
    public GameObject m_tutorial;
    Coroutine m_tutorialRoutine;

    bool m_canShowTutorial = true;

    void Start()
    {
        // On Earth nothing is set up, so m_button stays unassigned and the labels keep their scene
        // values.
        if (GameManager.CurrentPlanet.Origin == Planet.Type.Earth)
            return;

        m_button = GetComponent<Button>();

        m_priceText.text = ResourceManager.GetFuelStationPrice().ToString();
        if (!ResourceManager.HasEnoughCoins(ResourceManager.GetFuelStationPrice()))
        {
            m_priceText.color = m_textDisabledColor;
            m_coinIcon.color = m_iconDisabledColor;
            m_stationIcon.color = m_iconDisabledColor;

            m_button.interactable = false;
            m_button.image.color = m_disabledColor;
            // Multiplying a Color by 0.9 scales every channel, alpha included, so the shadow comes
            // out slightly darker and more transparent.
            m_button.image.GetComponent<Shadow>().effectColor = m_disabledColor * 0.9f;
        }
        else
        {
            m_priceText.color = m_textEnabledColor;
            m_coinIcon.color = Color.white;
            m_stationIcon.color = Color.white;

            m_button.interactable = true;
        }

        int level = SaveData.GetFuelStationLevel();
        // The button hides at the last upgrade index. Example: with 4 upgrades, level 3 or above
        // hides it and blocks the tutorial.
        if(level >= FuelStation.Instance.m_upgrades.Length-1)
        {
            m_canShowTutorial = false;
            gameObject.SetActive(false);
        }
    }

    public void ShowTutorial()
    {
        if (!m_canShowTutorial)
            return;

        // Restarting the routine means that repeated calls keep the hint visible until two seconds
        // after the latest call.
        if (m_tutorialRoutine != null) StopCoroutine(m_tutorialRoutine);
        m_tutorialRoutine = StartCoroutine(WaitAndHideTutorial());
    }

    IEnumerator WaitAndHideTutorial()
    {
        m_tutorial.SetActive(true);
        yield return new WaitForSeconds(2f);
        m_tutorial.SetActive(false);
    }

	public void Buy()
	{
        bool hasEnough = ResourceManager.HasEnoughCoins(ResourceManager.GetFuelStationPrice());
        if (hasEnough)
        {
            ResourceManager.DeductCoins(ResourceManager.GetFuelStationPrice());
            
            int currentLevel = SaveData.GetFuelStationLevel();
            SaveData.SetFuelStationLevel(currentLevel+1);

            ExplosionFlash.Instance.Flash();
            AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.rocketConstruct);

            // Start runs after the level is saved, so the price and the max-level check see the
            // new level.
            Start();
            IngameUIManager.Instance.MainPage.Start();

            FuelStation.Instance.SetLevel(currentLevel + 1, true);
            Countdown.SetMarsTimerToZero();

            m_tutorial.SetActive(false);
        }
    }
}
