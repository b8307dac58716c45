// Stand-in for the platform achievement service: prints what it would report.
using UnityEngine;

public class AchievementManager
{
    public static readonly AchievementManager Instance = new AchievementManager();

    public void OnCustomizationItemReceived(CustomizationItem item)
    {
        Debug.Log("[achievement] customization item " + item.Name);
    }
}
