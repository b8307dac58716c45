/*
 * Clears the waiting rank-up flag, shows the current rank and opens the page.
 */
using UnityEngine.UI;

public class RankUpPage : UIPage
{
    public Text m_rankText;

    public void Initialize()
    {
        SaveData.SetNewRankWaiting(false);
        m_rankText.text = Ranks.GetCurrentRank().Index.ToString();
        Open();
    }
}
