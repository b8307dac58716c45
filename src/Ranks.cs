/// <summary>
/// Finds the highest rank whose threshold is met: with 30 people on Mars and thresholds 0, 10, 25,
/// 50, the index is 2.
/// </summary>
public static class Ranks
{
    public static Rank GetCurrentRank()
    {
        int[] ranks = Constants.RankPeople;
        int i = 0;
        while (i + 1 < ranks.Length && ResourceManager.CurrentPeopleInMars >= ranks[i + 1])
        {
            i++;
        }
        return new Rank { Index = i, PeopleOnMars = ranks[i] };
    }
}
