/*
 * Page that, each time it opens, shows the rank computed from the people on Mars, together with
 * that people count.
 */
using UnityEngine.UI;

public class RankPage : UIPage
{
    public Text m_rankText;
    public Text m_peopleText;

    public override void Open()
    {
        base.Open();
        m_rankText.text = Ranks.GetCurrentRank().Index.ToString();
        m_peopleText.text = ResourceManager.CurrentPeopleInMars.ToString();
    }
}
