/*
 * Runs the gacha screen. Open plays the appear clip and turns the camera off once the animation
 * stops. StartGacha saves a random locked item as the prize right away, fills the scrolling strip
 * with gacha items and runs a timed reward sequence. That sequence closes this page and the
 * customization page, assigns the prize and refreshes the UI. The back key moves from Close while
 * open, to disabled during the spin, to the default quit dialog at the end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GachaPage : MonoBehaviour
{
    public GameObject m_content;

    public Animation m_animator;

    public AnimationClip m_animClipAppear;

    public AnimationClip m_animClipDisappear;

    public GameObject m_camera;

    public GachaScrollItem[] m_gachaItems;

    public GachaScrollItem m_actualGachaItem;

    public GameObject m_scrollTextContent;

    public GameObject m_scrollPrizesContent;

    public Animation m_prizeAnimator;

    public ButtonBuyGacha m_buyButton;

    public GameObject m_closeButton;

    public ParticleSystem m_rewardParticle;

    public ScrollingLoopingText m_loopingText;

    /// <summary>
    /// Kept so Close can stop a pending open sequence.
    /// </summary>
    Coroutine m_openSequence;

    public void Open()
    {
        m_content.SetActive(true);

        m_scrollTextContent.SetActive(true);
        m_scrollPrizesContent.SetActive(false);

        m_loopingText.Initialize();
        
        m_animator.Play(m_animClipAppear.name);
        m_openSequence = StartCoroutine(OpenSequence());

        m_closeButton.SetActive(true);

        IngameUIManager.Instance.BackButtonAction = Close;
    }

    IEnumerator OpenSequence()
    {
        while (m_animator.isPlaying)
        {
            yield return null;
        }
        // Runs only after the appear clip stops playing.
        m_camera.SetActive(false);
    }

    public void Close()
    {
        // The camera is turned back on before the disappear animation plays, and an open sequence
        // that is still waiting no longer turns it off.
        StopCoroutine(m_openSequence);
        m_camera.SetActive(true);

        m_animator.Play(m_animClipDisappear.name);

        // After closing, the back key closes the customization page behind this one.
        IngameUIManager.Instance.BackButtonAction = IngameUIManager.Instance.CloseCustomizationPage;
        
        StartCoroutine(CloseSequence());
    }

    IEnumerator CloseSequence()
    {
        while (m_animator.isPlaying)
        {
            yield return null;
        }
        m_content.SetActive(false);
    }

    public void StartGacha()
    {        
        // The gacha list is rebuilt before the scroll items draw from it with GetItemForGacha.
        RocketCustomization.Instance.ReInitializeGachaList();

        for (int i = 0; i < m_gachaItems.Length; i++)
        {
            m_gachaItems[i].Initialize(RocketCustomization.Instance.GetItemForGacha());
        }

        var obtainedReward = RocketCustomization.Instance.GetRandomLockedItem();
        m_actualGachaItem.Initialize(obtainedReward);

        // The prize is saved before any animation, so ownership persists even if the sequence is
        // interrupted.
        SaveData.SaveCustomizationItem(obtainedReward);

        m_scrollTextContent.SetActive(false);
        m_scrollPrizesContent.SetActive(true);

        m_prizeAnimator.Play();

        m_closeButton.SetActive(false);

        StartCoroutine(RandomizeSequence(obtainedReward));

        // A null action makes the back key do nothing during the spin, because IngameUIManager
        // only calls a non-null action.
        IngameUIManager.Instance.BackButtonAction = null;
    }

    IEnumerator RandomizeSequence(CustomizationItem prizeItem)
    {
        m_buyButton.SetEnabled(false);
        // The waits of 3.5, 2.5 and 0.5 seconds put the item assignment about 6.5 seconds after
        // the spin starts.
        yield return new WaitForSeconds(3.5f);

        //Reward effects
        m_rewardParticle.Play();
        AchievementManager.Instance.OnCustomizationItemReceived(prizeItem);
        ExplosionFlash.Instance.Flash();
        yield return new WaitForSeconds(2.5f);

        Close();
        // Both this page and the customization page close before the prize is put on the rocket.
        IngameUIManager.Instance.CloseCustomizationPage();

        yield return new WaitForSeconds(0.5f);        

        RocketCustomization.Instance.AssignItem(prizeItem);

        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.rocketConstruct);
        RocketEffects.Instance.PlayConstructParticle();
        IngameUIManager.Instance.CustomizationPage.UpdateButtonStates();
        IngameUIManager.Instance.MainPage.UpdateCustomizationIcon();

        // The back key goes back to the quit dialog only once the whole sequence ends.
        IngameUIManager.Instance.SetDefaultBackButtonAction();
    }
}
