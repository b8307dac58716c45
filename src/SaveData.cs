/*
 * Reads and writes all saved progress through PlayerPrefs, each value under its own key with a
 * default for a fresh install. Per-planet values append the planet name to the key, ownership and
 * tutorial flags append the item or tutorial name, and bools go through PlayerPrefsX.
 * Customization lookups read the item list from the RocketCustomization singleton, so that object
 * must exist in the scene.
 */
using System.Linq;
using UnityEngine;

public static class SaveData
{
    static CustomizationItem[] Items => RocketCustomization.Instance.Items;

    public static int GetBestScore() => PlayerPrefs.GetInt("BestScore", 0);
    public static void SaveBestScore(int score) => PlayerPrefs.SetInt("BestScore", score);
    public static int GetCoinAmount() => PlayerPrefs.GetInt("Coins", 0);
    public static void SaveCoinAmount(int coins) => PlayerPrefs.SetInt("Coins", coins);
    /// <summary>
    /// A new player starts with one engine.
    /// </summary>
    public static int GetEngineCount() => PlayerPrefs.GetInt("EngineCount", 1);
    public static void SaveEngineCount(int count) => PlayerPrefs.SetInt("EngineCount", count);
    public static int GetFuelStationLevel() => PlayerPrefs.GetInt("FuelStationLevel", 0);
    public static void SetFuelStationLevel(int level) => PlayerPrefs.SetInt("FuelStationLevel", level);

    /// <summary>
    /// Keys look like LaunchCooldownMars, because enum values format as their names.
    /// </summary>
    public static float GetLaunchCooldown(Planet.Type type) => PlayerPrefs.GetFloat("LaunchCooldown" + type, 0f);
    public static void SaveLaunchCooldown(float seconds, Planet.Type type) => PlayerPrefs.SetFloat("LaunchCooldown" + type, seconds);
    public static int GetLaunchTimes(Planet.Type type) => PlayerPrefs.GetInt("LaunchTimes" + type, 0);
    /// <summary>
    /// Reads, then writes: two launches from Earth leave LaunchTimesEarth at 2.
    /// </summary>
    public static void AddLaunchTime(Planet.Type type) => PlayerPrefs.SetInt("LaunchTimes" + type, GetLaunchTimes(type) + 1);

    public static int GetPeopleInRocket() => PlayerPrefs.GetInt("PeopleInRocket", 0);
    public static void SavePeopleInRocket(int people) => PlayerPrefs.SetInt("PeopleInRocket", people);
    public static int GetPeopleOnMars() => PlayerPrefs.GetInt("PeopleOnMars", 0);
    public static void SavePeopleOnMars(int people) => PlayerPrefs.SetInt("PeopleOnMars", people);
    /// <summary>
    /// Stored as the enum's integer; 0 is Earth, so a fresh install starts on Earth.
    /// </summary>
    public static Planet.Type GetCurrentPlanet() => (Planet.Type)PlayerPrefs.GetInt("CurrentPlanet", 0);
    public static void SaveCurrentPlanet(Planet.Type type) => PlayerPrefs.SetInt("CurrentPlanet", (int)type);

    // The first item is owned from the start.
    public static bool OwnsCustomizationItem(CustomizationItem item) =>
        item.Name == Items[0].Name || PlayerPrefsX.GetBool("CustomizationItem_" + item.Name);
    public static void SaveCustomizationItem(CustomizationItem item) => PlayerPrefsX.SetBool("CustomizationItem_" + item.Name, true);
    /// <summary>
    /// True only when every item in the list counts as owned, including the free first one.
    /// </summary>
    public static bool HasPlayerGotAllCustomizationItems() => Items.All(OwnsCustomizationItem);

    public static CustomizationItem GetLastUsedCustomizationItem()
    {
        string name = PlayerPrefs.GetString("LastUsedCustomizationItem", "");
        // A missing or unknown saved name falls back to the first item.
        return Items.FirstOrDefault(i => i.Name == name) ?? Items[0];
    }

    public static void SaveLastUsedCustomizationItem(CustomizationItem item) => PlayerPrefs.SetString("LastUsedCustomizationItem", item.Name);

    /// <summary>
    /// No-ads ownership is not stored here; it is asked of the purchase manager.
    /// </summary>
    public static bool OwnsNoAds() => IAPManager.Instance.OwnsPremium();
    /// <summary>
    /// Sound defaults to on.
    /// </summary>
    public static bool AudioEnabled() => PlayerPrefsX.GetBool("AudioEnabled", true);
    public static void SetAudioEnabled(bool enabled) => PlayerPrefsX.SetBool("AudioEnabled", enabled);

    public static void SetTutorialShown(TutorialViewer.Tutorial tutorial) => PlayerPrefsX.SetBool("Tutorial_" + tutorial, true);
    /// <summary>
    /// Reads the HowToPlay key that SetTutorialShown writes.
    /// </summary>
    public static bool HasTutorialBeenShown() => PlayerPrefsX.GetBool("Tutorial_" + TutorialViewer.Tutorial.HowToPlay);
    public static bool HasMarsColonizationTutorialBeenShown() => PlayerPrefsX.GetBool("Tutorial_" + TutorialViewer.Tutorial.MarsUnlock);
    // Counts as shown once people were bought, in the rocket or on Mars.
    public static bool HasAddPeopleTutorialBeenShown() => GetPeopleInRocket() > 0 || GetPeopleOnMars() > 0;

    public static bool HasAccessedMarsBefore() => PlayerPrefsX.GetBool("AccessedMars");
    public static void SetAccessedMarsBefore() => PlayerPrefsX.SetBool("AccessedMars", true);
    /// <summary>
    /// Set when a landing raises the rank, and cleared when the rank-up page opens.
    /// </summary>
    public static bool IsNewRankWaiting() => PlayerPrefsX.GetBool("NewRankWaiting");
    public static void SetNewRankWaiting(bool waiting) => PlayerPrefsX.SetBool("NewRankWaiting", waiting);
    /// <summary>
    /// Defaults to true, so it reads true until SetFirstLaunch runs.
    /// </summary>
    public static bool IsFirstLaunchTime() => PlayerPrefsX.GetBool("FirstLaunch", true);
    public static void SetFirstLaunch() => PlayerPrefsX.SetBool("FirstLaunch", false);
}
