/*
 * Game over screen used both after an explosion and after the peak is reached. EndSequence hides
 * the topic and prepares the reward button, waits a second and opens the page. It then re-enables
 * input, shows ads unless no-ads is owned, and restores the topic a second later. While the page
 * is enabled it listens to rewarded-ad and sign-in events. Those handlers do nothing outside the
 * GameOver state. The rewarded-ad path mutes audio, then on success or failure restores it if the
 * saved setting allows and shows a result message; success also adds coins.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameOverPage : UIPage
{
    public Text m_topic;

    public Transform m_retryButton;

    public GameObject m_rewardButton;

    public Text m_rewardText;

    public RectTransform m_squarePos;

    public GameObject m_adResultContent;

    public Text m_adResultText;

    public GameObject[] m_socialButtons;

    void OnEnable()
    {
        AdManager.OnRewardedAdSuccess += OnRewardedVideoSuccess;
        AdManager.OnRewardedAdFailed += OnRewardedVideoFailed;
        SocialManager.OnSignOut += OnSignOut;
        SocialManager.OnSignIn += OnSignIn;
    }

    void OnDisable()
    {
        AdManager.OnRewardedAdSuccess -= OnRewardedVideoSuccess;
        AdManager.OnRewardedAdFailed -= OnRewardedVideoFailed;
        SocialManager.OnSignOut -= OnSignOut;
        SocialManager.OnSignIn -= OnSignIn;       
    }

    public void SetTopic(string text)
    {
        m_topic.text = text;
    }    

    public void OnRocketExplosion()
    {
        StartCoroutine(EndSequence());
    }

    public void OnPeakAchieved()
    {
        StartCoroutine(EndSequence());
    }

    IEnumerator EndSequence()
    {
        m_topic.gameObject.SetActive(false);
        // The amount shown is read from the same getter that OnRewardedVideoSuccess later uses to
        // pay out.
        m_rewardText.text = ResourceManager.GetAdRewardCoinAmount().ToString();
        
        //If no ad available, hide the button
        if (!AdManager.ShouldShowRewardedVideoOption())
        {
            m_rewardButton.SetActive(false);
        }

        // Both buttons are scaled to zero on x and y, and nothing in this method restores their
        // scale.
        m_rewardButton.transform.localScale = new Vector3(0, 0, 1f);
        m_retryButton.localScale = new Vector3(0, 0, 1f);
        yield return new WaitForSeconds(1f);

        // Checked after the delay; OnSignOut hides the social buttons only when the state is
        // already GameOver.
        if(!Social.Active.localUser.authenticated){
            OnSignOut();
        }

        Open();

        UserInput.SetInput(true);
        
        // Both the square ad and the interstitial are skipped once no-ads has been bought.
        if (!SaveData.OwnsNoAds())
        {
            AdManager.ShowTelbetorSquare();
            AdManager.ShowInterstitial();
        }

        yield return new WaitForSeconds(1f);
        m_topic.gameObject.SetActive(true);
    }

    void OnSignIn()
    {
        if (GameManager.State != GameState.GameOver)
            return;

        for (int i = 0; i < m_socialButtons.Length; i++)
        {
            m_socialButtons[i].SetActive(true);
        }
    }

    void OnSignOut()
    {

        if (GameManager.State != GameState.GameOver)
            return;
        for (int i = 0; i < m_socialButtons.Length; i++)
        {
            m_socialButtons[i].SetActive(false);
        }
    }

    public void ShowRewardedVideo()
    {
        // Audio is muted before the ad. Only the success and failure handlers turn it back on, and
        // only when the saved audio setting is enabled.
        AudioManager.SetAudioState(false);
        AdManager.ShowRewardedVideo();
    }

    void OnRewardedVideoSuccess()
    {
        if (GameManager.State != GameState.GameOver)
            return;

        if (SaveData.AudioEnabled())
        {
            AudioManager.SetAudioState(true);
        }

        m_adResultContent.SetActive(true);
        m_adResultText.text = ResourceManager.GetAdRewardCoinAmount().ToString() + " coins received!";
        ResourceManager.AddCoins(ResourceManager.GetAdRewardCoinAmount());

        // A new rewarded video is requested after a success, but not after a failure.
        AdManager.FetchRewardedVideo();
    }

    void OnRewardedVideoFailed()
    {

        if (GameManager.State != GameState.GameOver)
            return;
        if (SaveData.AudioEnabled())
        {
            AudioManager.SetAudioState(true);
        }

        m_adResultContent.SetActive(true);

        m_adResultText.text = "Wait and try again!";        
    }

    public void CloseAdResult()
    {
        m_adResultContent.SetActive(false);
    }

    public void OpenFacebook()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            OpenFacebookIOS();
        }
        else
        {
            OpenFacebookAndroid();
        }
    }

    void OpenFacebookIOS()
    {
        // The native check returns an int, and only 1 counts as installed.
        bool installed = CheckInstalledApps.FBAppInstalled() == 1;

        if (installed)
        {
            Application.OpenURL("fb://profile/100000000000001");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/100000000000001");
        }
    }

    void OpenFacebookAndroid()
    {
        if (checkPackageAppIsPresent("com.facebook.katana"))
            Application.OpenURL("fb://page/100000000000001");
        
        else                
            Application.OpenURL("https://www.facebook.com/100000000000001");
    }

    /// <summary>
    /// Uses Android JNI through UnityPlayer's current activity to list installed packages. It
    /// compares each packageName with an exact ordinal match and returns true at the first match,
    /// false if none match or the list is empty.
    /// </summary>
    bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pManager = activity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject appsList = pManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int size = appsList.Call<int>("size");
        for (int i = 0; i < size; i++)
        {
            AndroidJavaObject appInfo = appsList.Call<AndroidJavaObject>("get", i);
            string packageName = appInfo.Get<string>("packageName");
            // Each entry's Java reference is released before the comparison, because packageName
            // has already been copied into a managed string.
            appInfo.Dispose();

            if (packageName.CompareTo(package) == 0)
            {
                return true;
            }

        }
        return false;
    }

    public void Restart()
    {       
        // The square ad is removed before the level restarts.
        TelbetorPromo.RemoveTelbetorSquare();        

        SceneHandler.RestartLevel();
    }
}
