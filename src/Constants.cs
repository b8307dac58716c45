/// <summary>
/// Fixed tuning numbers for prices, rewards, flight speed, distances and ranks. RankPeople gives,
/// by rank index, the people on Mars each rank needs, starting from 0, so rank 0 needs nobody.
/// </summary>
public static class Constants
{
    // Seconds, one a fuel station level.
    public static readonly int[] LaunchWaitTimesMars = { 600, 300, 120, 30 };
    public const int EnginesToEnableMars = 6;
    public const int PeopleBasePrice = 5;
    public const int PiecePriceFactor = 20;
    public const int CustomizationItemCost = 100;
    public const int FuelStationPriceFactor = 100;
    public const int AdRewardCoinsPerEngine = 10;
    public const int SecondsPerOfflineCoin = 60;
    public const float StageBurnTime = 2f;
    public const float StageSpeed = 100f;
    public const int MarsDistance = 1000;
    public const int MarsApproachDistance = 500;
    public const int ScorePerCoin = 10;
    public static readonly int[] RankPeople = { 0, 10, 25, 50, 100 };
}
