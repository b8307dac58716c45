using UnityEngine.UI;

public class WelcomePage : UIPage
{
    public Text m_coinsText;

    // Greets the player with the coins earned while away, if any.
    public void Initialize(int coins)
    {
        if (coins > 0)
        {
            m_coinsText.text = coins.ToString();
            Open();
            ResourceManager.AddCoins(coins);
        }
    }
}
