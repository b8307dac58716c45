/*
 * Chooses rocket skins and equips them. Gacha draws come from a shuffled copy of all items, one at
 * a time and without repeats, until the deck runs out and is reshuffled. Equipping saves the
 * choice and reskins the rocket's engines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RocketCustomization : SingletonBehaviour<RocketCustomization>
{
    public CustomizationItem[] Items;

    List<CustomizationItem> m_gachaDeck = new List<CustomizationItem>();

    public void AssignItem(CustomizationItem item)
    {
        SaveData.SaveLastUsedCustomizationItem(item);
        Rocket.Instance.InitializeEngines(item);
    }

    public void ReInitializeGachaList()
    {
        // Sorting by random keys shuffles the items.
        m_gachaDeck = Items.OrderBy(i => Random.Range(0f, 1f)).ToList();
    }

    public CustomizationItem GetItemForGacha()
    {
        if (m_gachaDeck.Count == 0)
        {
            ReInitializeGachaList();
        }
        CustomizationItem item = m_gachaDeck[0];
        m_gachaDeck.RemoveAt(0);
        return item;
    }

    public CustomizationItem GetRandomLockedItem()
    {
        CustomizationItem[] locked = Items.Where(i => !SaveData.OwnsCustomizationItem(i)).ToArray();
        // The integer Random.Range excludes its upper bound, so each locked item is equally
        // likely.
        return locked[Random.Range(0, locked.Length)];
    }

    public CustomizationItem GetRandomItem() => Items[Random.Range(0, Items.Length)];
}
