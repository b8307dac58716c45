/*
 * A pressable gacha purchase button with four visual states: up, down, not available and all out.
 * Initialize picks one of them from ownership and coins each time the object is enabled. A press
 * shows the down state, and sliding off cancels it. A release on the button buys an item and
 * starts the gacha on the GachaPage found in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonBuyGacha : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public GameObject m_upContent;
    public GameObject m_downContent;
    public GameObject m_notAvailableContent;
    public GameObject m_allOutContent;
    public Text[] m_priceTexts;

    bool m_enabled;
    bool m_exited;
    GachaPage m_gachaPage;
    bool m_gachaOnGoing;

    void Start()
    {
        m_gachaPage = FindObjectOfType<GachaPage>();

        for (int i = 0; i < m_priceTexts.Length; i++)
        {
            m_priceTexts[i].text = ResourceManager.CustomizationItemCost.ToString();
        }
    }

    void OnEnable()
    {
        Initialize();
    }

    public void SetEnabled(bool enabled)
    {
        m_enabled = enabled;
    }

    public void Initialize()
    {
        // Clearing the in-progress flag here is what lets a release trigger a purchase again after
        // the object is re-enabled.
        m_gachaOnGoing = false;

        m_upContent.SetActive(false);
        m_downContent.SetActive(false);
        m_notAvailableContent.SetActive(false);
        m_allOutContent.SetActive(false);

        // Once every item is owned, the button shows the all-out state and is disabled.
        if (SaveData.HasPlayerGotAllCustomizationItems())
        {
            m_enabled = false;
            m_allOutContent.SetActive(true);
            return;
        }

        if (ResourceManager.HasEnoughCoins(ResourceManager.CustomizationItemCost))
        {
            m_enabled = true;
            m_upContent.SetActive(true);
        }
        else
        {
            m_enabled = false;
            m_notAvailableContent.SetActive(true);
        }
    }

    public void Purchase()
    {
        // Ownership and coins are rechecked here rather than relying on m_enabled. A direct call
        // to Purchase therefore returns without charging when either check fails.
        if (SaveData.HasPlayerGotAllCustomizationItems())
        {
            return;
        }

        bool hasEnough = ResourceManager.HasEnoughCoins(ResourceManager.CustomizationItemCost);
        if (!hasEnough)
        {
            return;
        }

        ResourceManager.DeductCoins(ResourceManager.CustomizationItemCost);

        // This flag blocks OnPointerUp from buying again until Initialize clears it.
        m_gachaOnGoing = true;
        
        m_upContent.SetActive(false);
        m_downContent.SetActive(true);

        m_gachaPage.StartGacha();
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (!m_enabled)
            return;

        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.buttonGachaActivate);

        m_upContent.SetActive(false);
        m_downContent.SetActive(true);

        // A new press clears any earlier exit, so only leaving during this press cancels the
        // release.
        m_exited = false;

    }

    public void OnPointerUp(PointerEventData data)
    {
        // A release after an exit, while disabled, or during a gacha does nothing, and the active
        // state is left as it is.
        if (!m_enabled || m_exited || m_gachaOnGoing)
            return;

        m_downContent.SetActive(false);
        m_upContent.SetActive(true);

        Purchase();

    }

    public void OnPointerExit(PointerEventData data)
    {
        if (!m_enabled)
            return;

        m_downContent.SetActive(false);
        m_upContent.SetActive(true);

        m_exited = true;
    }
}
