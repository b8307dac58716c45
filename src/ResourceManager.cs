/*
 * Keeps coins and people in saved data and derives prices from saved progress. Coin changes write
 * the new total and then raise OnCoinAmountChanged with the signed change; people changes refresh
 * the in-game people display. Moving people to Mars compares the rank before and after the move to
 * flag a rank-up.
 */
using System;

public static class ResourceManager
{
    // Given the change in coins.
    public static Action<int> OnCoinAmountChanged;

    public static int CurrentCoinAmount => SaveData.GetCoinAmount();
    public static int CustomizationItemCost => Constants.CustomizationItemCost;
    public static int CurrentPeopleInRocket => SaveData.GetPeopleInRocket();
    public static int CurrentPeopleInMars => SaveData.GetPeopleOnMars();
    /// <summary>
    /// Each passenger adds one: with 3 aboard, the price is 5 + 3 = 8.
    /// </summary>
    public static int CurrentPeoplePrice => Constants.PeopleBasePrice + CurrentPeopleInRocket;

    public static bool HasEnoughCoins(int price) => CurrentCoinAmount >= price;

    public static void AddCoins(int amount)
    {
        SaveData.SaveCoinAmount(CurrentCoinAmount + amount);
        OnCoinAmountChanged?.Invoke(amount);
    }

    public static void DeductCoins(int amount)
    {
        SaveData.SaveCoinAmount(CurrentCoinAmount - amount);
        // Listeners receive the negative change, for example -50 for a 50-coin spend.
        OnCoinAmountChanged?.Invoke(-amount);
    }

    public static void AddPeopleToRocket(int amount, bool instant)
    {
        SaveData.SavePeopleInRocket(CurrentPeopleInRocket + amount);
        IngameUIManager.Instance.PeopleDisplay.UpdateAmount();
    }

    public static void ClearPeopleInRocket()
    {
        SaveData.SavePeopleInRocket(0);
        IngameUIManager.Instance.PeopleDisplay.UpdateAmount();
    }

    public static void MovePeopleToMars()
    {
        // Read before the move so that a threshold crossed by this landing is noticed.
        int rank = Ranks.GetCurrentRank().Index;
        SaveData.SavePeopleOnMars(CurrentPeopleInMars + CurrentPeopleInRocket);
        ClearPeopleInRocket();
        if (Ranks.GetCurrentRank().Index > rank)
        {
            SaveData.SetNewRankWaiting(true);
        }
    }

    public static int GetNextPiecePrice()
    {
        int engines = SaveData.GetEngineCount();
        // Grows with the square of the engines owned: 3 engines cost 20 * 3 * 3 = 180.
        return Constants.PiecePriceFactor * engines * engines;
    }

    public static int GetFuelStationPrice() => Constants.FuelStationPriceFactor * (SaveData.GetFuelStationLevel() + 1);
    public static int GetAdRewardCoinAmount() => Constants.AdRewardCoinsPerEngine * SaveData.GetEngineCount();

    public static int GetOfflineCoins()
    {
        // A clock set back gives nothing.
        int seconds = Math.Max(TimeManager.Instance.SecondsSinceSuspend, 0);
        // Whole minutes only: 150 seconds away pays 2 coins.
        return seconds / Constants.SecondsPerOfflineCoin;
    }
}
