/*
 * Animates the coin counter whenever the coin-changed event fires. A gain first shows a +amount
 * label for two seconds. Then the main number counts from the last target to the saved amount,
 * while the gain label counts down to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinDisplay : MonoBehaviour
{
    public GameObject m_visuals;
    public Text m_amountText;
    public Text m_addAmountText;

    /// <summary>
    /// Holds the last target value passed to the count, not the number on screen, so an interrupted
    /// count restarts from this value.
    /// </summary>
    float oldCount;

    Coroutine m_countRoutine;

    void Start()
    {
        m_amountText.text = SaveData.GetCoinAmount().ToString();
        oldCount = SaveData.GetCoinAmount();

        m_addAmountText.gameObject.SetActive(false);
    }

    public void Hide()
    {
        m_visuals.SetActive(false);
    }

    public void Show()
    {
        m_visuals.SetActive(true);
    }

    void OnEnable()
    {
        ResourceManager.OnCoinAmountChanged += AddToAmount;
    }

    void OnDisable()
    {
        ResourceManager.OnCoinAmountChanged -= AddToAmount;
    }

    void AddToAmount(int add)
    {
        if (m_countRoutine != null) StopCoroutine(m_countRoutine);

        // A spend or a zero change hides the gain label at once, because the sequence only shows
        // it for gains.
        if (add <= 0) m_addAmountText.gameObject.SetActive(false);

        float count = SaveData.GetCoinAmount();
        m_countRoutine = StartCoroutine(CountSequence(oldCount, count, add));
        oldCount = count;
    }

    IEnumerator CountSequence(float start, float end, int add)
    {
        if (add > 0)
        {
            m_addAmountText.gameObject.SetActive(true);
            m_addAmountText.text = "+" + add.ToString();

            yield return new WaitForSeconds(2f);
        }

        float time = 0f;
        while (time < 1f)
        {
            float count = Mathf.Lerp(start, end, time);
            m_amountText.text = ((int)count).ToString();

            float addCount = Mathf.Lerp(add, 0f, time);
            m_addAmountText.text = "+" + ((int)addCount).ToString();

            // Doubling deltaTime makes the count take about half a second. Example: counting from
            // 100 to 150 with a gain of 50, at time 0.5 the texts read 125 and +25.
            time += Time.deltaTime * 2f;
            yield return new WaitForEndOfFrame();
        }

        m_amountText.text = ((int)end).ToString();
        m_addAmountText.text = "+0";


        yield return new WaitForSeconds(1f);
        m_addAmountText.gameObject.SetActive(false);
    }
}
