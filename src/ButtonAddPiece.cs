/*
 * Drives the button that buys the next engine piece. It hides itself once the saved engine count
 * reaches the number of engine setups. Otherwise it shows the next price, tinted by affordability.
 * A purchase saves the incremented engine count and rebuilds the rocket's engines and scale with
 * effects. It then reruns Start and refreshes other UI through IngameUIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAddPiece : MonoBehaviour
{
    public Text m_priceText;
    public Image m_coinIcon;
    public Color m_textDisabledColor;
    public Color m_iconDisabledColor;
    public Color m_textEnabledColor;
    public GameObject m_tutorial;

    public void Start()
    {
        int engineCount = SaveData.GetEngineCount();
        // Example: with 6 engine setups, a saved count of 6 hides the button, while a count of 5
        // keeps it.
        bool maxLevel = engineCount >= Rocket.Instance.EngineSetup.Length;
        if (maxLevel)
        {
            gameObject.SetActive(false);
            return;
        }

        m_priceText.text = ResourceManager.GetNextPiecePrice().ToString();

        if (!ResourceManager.HasEnoughCoins(ResourceManager.GetNextPiecePrice()))
        {
            m_priceText.color = m_textDisabledColor;
            m_coinIcon.color = m_iconDisabledColor;
        }
        else
        {
            m_priceText.color = m_textEnabledColor;
            m_coinIcon.color = Color.white;
        }

        CheckTutorial();
    }

    void CheckTutorial()
    {
        if(m_tutorial == null)
        {
            return;
        }

        int engineCount = SaveData.GetEngineCount();

        m_tutorial.SetActive(false);

        int upgradePrice = ResourceManager.GetNextPiecePrice();
        bool canAfford = ResourceManager.HasEnoughCoins(upgradePrice);
        // The tutorial needs enough coins, exactly five engines and Earth as the current planet's
        // origin. It is hidden first, so any failing check leaves it off.
        bool hasFiveEngines = engineCount == 5;
        bool onEarth = GameManager.CurrentPlanet.Origin == Planet.Type.Earth;
        if (canAfford && hasFiveEngines && onEarth)
        {
            m_tutorial.SetActive(true);
        }
    }

    public void AddPiece()
    {
        bool hasEnough = ResourceManager.HasEnoughCoins(ResourceManager.GetNextPiecePrice());
        if (hasEnough)
        {
            ResourceManager.DeductCoins(ResourceManager.GetNextPiecePrice());

            int currentAmount = SaveData.GetEngineCount();
            SaveData.SaveEngineCount(currentAmount+1);

            ExplosionFlash.Instance.Flash();
            Rocket.Instance.InitializeEngines(SaveData.GetLastUsedCustomizationItem());
            RocketTower.Instance.SetScale();
            AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.rocketConstruct);
            RocketEffects.Instance.PlayConstructParticle();

            // Rerunning Start after the count is saved refreshes the price and tint. It also hides
            // the button if this piece reached the last setup.
            Start();
            IngameUIManager.Instance.MainPage.Start();
            IngameUIManager.Instance.CheckColonization();
            IngameUIManager.Instance.UpdateEnginePieceTexts();

            m_tutorial.SetActive(false);
        }
    }
}
