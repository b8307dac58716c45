/*
 * Shows a customization item's sprite in one image of the gacha strip. Randomize fills it with an
 * item from RocketCustomization.GetRandomItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaScrollItem : MonoBehaviour {

    public Image m_image;

    public void Initialize(CustomizationItem item)
    {
        m_image.sprite = item.Sprite;
    }

    public void Randomize()
    {
        CustomizationItem rand = RocketCustomization.Instance.GetRandomItem();
        Initialize(rand);
    }
}
