/*
 * Builds one CustomizationButton for each RocketCustomization item at Start and can refresh them
 * all with UpdateButtonStates. It tracks whether it is open and points the back key at closing
 * itself. The first time it opens, it animates the scroll view to the top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomizationPage : UIPage {

    public ScrollRect m_scrollRect;

    public Transform m_buttonParent;

    public GameObject m_buttonPrefab;

    [SerializeField]
    private bool m_hasBeenOpenedBefore;

    private List<CustomizationButton> m_customizationButtons;

    public bool IsOpen { get; private set; }

    void Start ()
    {
        // The list exists only after Start, so UpdateButtonStates depends on Start having run.
        m_customizationButtons = new List<CustomizationButton>();

        for (int i = 0; i < RocketCustomization.Instance.Items.Length; i++)
        {
            GameObject item = Instantiate(m_buttonPrefab, Vector3.zero, Quaternion.identity);
            item.transform.SetParent(m_buttonParent);
            // SetParent keeps world-space values by default, so local scale and position are reset
            // after parenting.
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            CustomizationButton btn = item.GetComponent<CustomizationButton>();

            btn.Initialize(RocketCustomization.Instance.Items[i]);
            m_customizationButtons.Add(btn);
        }
    }

    public void UpdateButtonStates()
    {
        for (int i = 0; i < m_customizationButtons.Count; i++)
        {
            m_customizationButtons[i].CheckState();
        }
    }

    public override void Open()
    {
        base.Open();

        IsOpen = true;

        if (!m_hasBeenOpenedBefore)
        {
            StartCoroutine(ScrollUp());
        }

        // The back key now closes this page.
        IngameUIManager.Instance.BackButtonAction = IngameUIManager.Instance.CloseCustomizationPage;
        
    }

    public override void Close()
    {
        base.Close();

        IsOpen = false;
    }

    IEnumerator ScrollUp()
    {
        m_hasBeenOpenedBefore = true;

        var scrollTime = 0.5f;

        float timer = 0;
        // Set to 0 first, but the first loop frame jumps to 0.25 because the lerp starts there.
        m_scrollRect.verticalNormalizedPosition = 0;
        var to = 1;
       
        while (timer < 1f)
        {
            m_scrollRect.verticalNormalizedPosition = Mathf.Lerp(0.25f, to, timer);
            // Dividing by 0.5 makes timer reach 1 in about half a second, for example about 30
            // frames at 60 fps.
            timer += Time.deltaTime / scrollTime;
            yield return null;
        }

        // The loop can end with the last frame set a little below 1, so the final position is
        // snapped to exactly 1.
        m_scrollRect.verticalNormalizedPosition = to;        
    }
}
