/*
 * A press-and-hold buy button that adds people to the rocket. A press buys once, and holding
 * repeats the purchase at a rising rate until release. After each purchase, and whenever the
 * subscribed coin event fires, it switches between the affordable and unaffordable content. Each
 * purchase also refreshes every price label from CurrentPeoplePrice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonAddPeople : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Text[] m_priceTexts;

    public GameObject m_contentActive;
    public GameObject m_contentNotActive;
    public GameObject m_tutorial;

    Coroutine m_holdRoutine;

    IEnumerator Start()
    {
        for (int i = 0; i < m_priceTexts.Length; i++)
        {
            m_priceTexts[i].text = ResourceManager.CurrentPeoplePrice.ToString();
        }

        CheckFinance();

        // The Mars-only call to AddPeopleToRocket with zero people, and the tutorial check, run
        // only after this short wait.
        yield return new WaitForSeconds(0.02f);

        if (GameManager.IsPlanetEnabled(Planet.Type.Mars))
        {
            ResourceManager.AddPeopleToRocket(0, true);

            if(!SaveData.HasAddPeopleTutorialBeenShown())
            {
                m_tutorial.SetActive(true);
            }
        }
    }

    void OnEnable()
    {
        ResourceManager.OnCoinAmountChanged += CheckFinance;
    }

    void OnDisable()
    {
        ResourceManager.OnCoinAmountChanged -= CheckFinance;
    }

    public void OnPointerDown(PointerEventData data)
    {
        Buy();

        // Stopping any running hold routine first keeps a single repeat loop per button.
        if (m_holdRoutine != null)
        {
            StopCoroutine(m_holdRoutine);
        }

        m_holdRoutine = StartCoroutine(Hold());
    }

    public void OnPointerUp(PointerEventData data)
    {
        if(m_holdRoutine != null)
        {
            StopCoroutine(m_holdRoutine);
        }
    }

    /// <summary>
    /// The counter is checked before it is decremented. Values 50 to 40 give 11 buys spaced 0.125 s
    /// apart, and 39 to 0 give 40 buys at 0.07 s. After that, buys repeat every 0.035 s until
    /// OnPointerUp stops the routine. An unaffordable buy inside the loop does nothing, but the
    /// loop keeps running.
    /// </summary>
    IEnumerator Hold()
    {
        yield return new WaitForSeconds(0.225f);

        int timesToSpeedUp = 50;

        while(true)
        {
            if (timesToSpeedUp >= 40)
            {
                yield return new WaitForSeconds(0.125f);
            }
            else if (timesToSpeedUp >= 0)
            {
                yield return new WaitForSeconds(0.07f);
            }
            else
            {
                yield return new WaitForSeconds(0.035f);
            }

            timesToSpeedUp--;
            Buy();
        }
    }

    public void Buy()
    {
        bool hasEnough = ResourceManager.HasEnoughCoins(ResourceManager.CurrentPeoplePrice);
        if (hasEnough)
        {
            ResourceManager.DeductCoins(ResourceManager.CurrentPeoplePrice);
            ResourceManager.AddPeopleToRocket(1, false);

            for (int i = 0; i < m_priceTexts.Length; i++)
            {
                m_priceTexts[i].text = ResourceManager.CurrentPeoplePrice.ToString();
            }

            CheckFinance();

            AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.spawnPeople, 0.5f, 1f, false);
            m_tutorial.SetActive(false);
        }
    }

    /// <summary>
    /// The change argument is ignored; the result depends only on the current coin amount and the
    /// current price.
    /// </summary>
    public void CheckFinance(int change = 0)
    {
        bool hasEnough = ResourceManager.CurrentCoinAmount >= ResourceManager.CurrentPeoplePrice;
        SetActive(hasEnough);
    }

    public void SetActive(bool active)
    {
        m_contentActive.SetActive(active);
        m_contentNotActive.SetActive(!active);
    }
}
