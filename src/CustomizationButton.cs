/*
 * One selectable cell in the customization grid. It shows locked or unlocked content according to
 * saved ownership and highlights the item last used. A tap on an owned item assigns it to the
 * rocket and asks the parent page to recheck every button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizationButton : MonoBehaviour
{
    public Image m_iconImage;

    public GameObject m_unlockedContent;

    public GameObject m_lockedContent;

    public GameObject m_selectedHighlighter;

    private CustomizationPage m_customizationPage;

    public CustomizationItem Item { get; private set; }    

    void Start()
    {
        // The parent page is looked up in Start, and AssignItem depends on it being set.
        m_customizationPage = GetComponentInParent<CustomizationPage>();
    }

    public void Initialize(CustomizationItem item)
    {
        m_selectedHighlighter.SetActive(false);
        Item = item;
        CheckState();
    }

    public void CheckState()
    {
        // Both are hidden first, so exactly one of them ends up active.
        m_unlockedContent.SetActive(false);
        m_lockedContent.SetActive(false);

        if (SaveData.OwnsCustomizationItem(Item))
        {
            m_iconImage.sprite = Item.Sprite;
            m_iconImage.transform.localScale = new Vector3(Item.IconScaleFactor, Item.IconScaleFactor, 1f);
            m_unlockedContent.SetActive(true);
            m_selectedHighlighter.SetActive(false);

            // The highlight follows the saved last-used item, compared by Name.
            if (SaveData.GetLastUsedCustomizationItem().Name == Item.Name)
            {
                m_selectedHighlighter.SetActive(true);
            }
        }
        else
        {
            m_lockedContent.SetActive(true);
        }
    }

    public void AssignItem()
    {
        if (!SaveData.OwnsCustomizationItem(Item))
            return;

        // The highlight is turned on at once, and the page-wide CheckState pass that follows then
        // recomputes every highlight from the saved last-used item.
        m_selectedHighlighter.SetActive(true);
        RocketCustomization.Instance.AssignItem(Item);
        m_customizationPage.UpdateButtonStates();
    }

}
