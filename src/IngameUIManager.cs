/*
 * Central hub for the in-game UI. It holds the scene's pages and displays and switches between
 * them for each game phase: countdown, peak, explosion, customization, gacha and sharing. The back
 * key calls whatever BackButtonAction holds. Pages replace that action while they are open, and
 * SetDefaultBackButtonAction points it back at the quit dialog. Start sets up the tutorials, the
 * rank-up page and the once-per-launch welcome page, and ChangePlanet toggles between Earth and
 * Mars.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class IngameUIManager : SingletonBehaviour<IngameUIManager> {
    /// <summary>
    /// Called by Update when Escape is released; null disables the back key.
    /// </summary>
    public System.Action BackButtonAction;
    public CoinDisplay CoinDisplay;
    public PeopleDisplay PeopleDisplay;
    public MainPage MainPage;
    public CustomizationPage CustomizationPage;
    public GachaPage GachaPage;
    public SettingsPage SettingsPage;
    public GameOverPage GameOverPage;
    public TutorialViewer TutorialViewer;
    public TutorialPage MarsLockedTutorial;
    public Text[] m_enginePieceCountTexts;
    public QuitDialog QuitDialog;
    public RankPage RankPage;
    public WelcomePage WelcomePage;
    public GameObject m_dead;
    public RankUpPage RankUpPage;
    public PauseDialog PauseDialog;
    public ButtonPlanets ButtonPlanets;
    public Text m_planetText;
    public GameObject m_planetWelcome;

    /// <summary>
    /// Shown only when Mars is enabled; m_notColonizationAssets are shown only when it is not.
    /// </summary>
    public GameObject[] m_colonizationAssets;
    public GameObject[] m_notColonizationAssets;

    public GenericContainer TopButtons;

    /// <summary>
    /// Non-null while a screenshot share is running, which blocks a second share from starting.
    /// </summary>
    private Coroutine m_marsScreenshotRoutine;
    
	void Start ()
    {
        SetDefaultBackButtonAction();

        // CheckColonization can request the MarsUnlock tutorial before the how-to-play and Mars
        // welcome tutorials below.
        CheckColonization();

        UpdateEnginePieceTexts();

        if (!SaveData.HasTutorialBeenShown())
        {
            TutorialViewer.ShowIndividualTutorial(TutorialViewer.Tutorial.HowToPlay);
        }

        if (GameManager.CurrentPlanet.Origin == Planet.Type.Mars)
        {
            if (!SaveData.HasAccessedMarsBefore())
            {
                SaveData.SetAccessedMarsBefore();
                TutorialViewer.ShowIndividualTutorial(TutorialViewer.Tutorial.WelcomeToMars);
            }
        }

        //If we acquired a rank, show the rank up dialog
        if (SaveData.IsNewRankWaiting())
        {
            RankUpPage.Initialize();
        }

        //Only show the welcome message once per game session
        if (Initializer.GameLaunched)
        {
            ShowWelcomePage();
            Initializer.GameLaunched = false;
        }
    }

   void OnEnable()
   {
       GameManager.OnPlanetHasChanged += AnimateWelcomeToPlanet;
   }

   void OnDisable()
   {
       GameManager.OnPlanetHasChanged -= AnimateWelcomeToPlanet;
   }

   void AnimateWelcomeToPlanet()
   {
       m_planetWelcome.SetActive(true);
       m_planetText.text = GameManager.CurrentPlanet.Origin.ToString();

       // Only the text object is destroyed after 4 seconds; m_planetWelcome is left active.
       Destroy(m_planetText.gameObject, 4f);       
   }

    public void ShowWelcomePage()
    {
        if (PopupManager.Instance != null)
        {
            // Any queued popups are dropped before the welcome page, but only when a PopupManager
            // exists.
            PopupManager.Instance.ClearPopupStack();
        }

        int welcomeCoins = ResourceManager.GetOfflineCoins();
        WelcomePage.Initialize(welcomeCoins);
    }


    public void UpdateEnginePieceTexts()
    {
        for (int i = 0; i < m_enginePieceCountTexts.Length; i++)
        {
            // Every text gets the same message with the saved engine count.
            m_enginePieceCountTexts[i].text = "YOU HAVE " + SaveData.GetEngineCount().ToString() + " STAGES";
        }
    }

    public void CheckColonization()
    {
        for (int i = 0; i < m_colonizationAssets.Length; i++)
        {
            m_colonizationAssets[i].SetActive(GameManager.IsPlanetEnabled(Planet.Type.Mars));
        }
        for (int i = 0; i < m_notColonizationAssets.Length; i++)
        {
            m_notColonizationAssets[i].SetActive(!GameManager.IsPlanetEnabled(Planet.Type.Mars));
        }

        // The unlock tutorial is requested only once Mars is enabled and its tutorial has not been
        // shown.
        if (GameManager.IsPlanetEnabled(Planet.Type.Mars) && !SaveData.HasMarsColonizationTutorialBeenShown())
        {
            TutorialViewer.ShowIndividualTutorial(TutorialViewer.Tutorial.MarsUnlock);
        }
    }

    public void ShowButtonsOnPlanetAfterLanding()
    {
        MainPage.SetButtonsAfterLanding();
    }

    public void SetDefaultBackButtonAction()
    {
        BackButtonAction = OpenQuitDialog;
    }

    public void OpenQuitDialog()
    {
        QuitDialog.Open();
    }

    public void OnStartCountdown()
    {
        // No banner is shown after buying no-ads or when running in the Windows editor.
        if (!SaveData.OwnsNoAds() && Application.platform != RuntimePlatform.WindowsEditor)
        {
            AdManager.ShowBannerAd();
        }

        // During flight the back key opens the pause dialog.
        BackButtonAction = PauseDialog.Pause;
        TopButtons.Disappear();
        CoinDisplay.Hide();
        PeopleDisplay.Hide();
        MainPage.OnStartCountdown();
    }

    public void OnPeakAchieved()
    {
        GameOverPage.OnPeakAchieved();
        MainPage.OnPeakAchieved();
        CoinDisplay.Show();
        PeopleDisplay.Show();
        SetDefaultBackButtonAction();
    }

    public void OnRocketExplosion()
    {
        GameOverPage.OnRocketExplosion();
        MainPage.OnExplosion();
        CoinDisplay.Show();
        PeopleDisplay.Show();
        SetDefaultBackButtonAction();

        // The dead marker appears only when people were on board.
        if (ResourceManager.CurrentPeopleInRocket > 0)
        {
            m_dead.SetActive(true);
        }
    }

    public void OpenCustomizationPage()
    {
        TopButtons.Disappear();
        MainPage.Close();
        CustomizationPage.Open();
    }

    public void CloseCustomizationPage()
    {               
        TopButtons.Appear();
        MainPage.Open();
        CustomizationPage.Close();
        SetDefaultBackButtonAction();
    }

    public void OpenGachaPage()
    {
        GachaPage.Open();
    }

    public void OpenSettings()
    {
        SettingsPage.Open();
    }

    public void OpenRankPage()
    {
        RankPage.Open();
    }

    public void OpenTutorial()
    {
        TutorialViewer.ShowTutorials();
    }

    public void OpenMarsLockedTutorial()
    {
        MarsLockedTutorial.Open();
    }

    public void ShareScreenshot()
    {
        if (GameManager.Instance.EndReason == GameManager.EndSituation.LandedOnPlanet)
        {
            // Landing shares go through a coroutine, and a second request while one is running is
            // ignored.
            if (m_marsScreenshotRoutine != null)
                return;

            m_marsScreenshotRoutine = StartCoroutine(MarsScreenshotSequence());
        }
        else
        {
            SharePlatform.Instance.Share();
        }
    }

    IEnumerator MarsScreenshotSequence()
    {
        SharePlatform.Instance.TakeScreenshot(0.1f);
        yield return new WaitForSeconds(0.2f);
        // Share is called 0.2 seconds after the screenshot request. Clearing the handle afterward
        // allows the next share.
        SharePlatform.Instance.Share();
        m_marsScreenshotRoutine = null;
    }

    public void OnSwipe(SwipeInput.Direction dir)
    {
        if (GameManager.State != GameState.PreLaunch)
            return;

        // Only a right swipe in PreLaunch does anything, and only while the customization page is
        // open.
        if(dir == SwipeInput.Direction.Right)
        {
            if (CustomizationPage.IsOpen)
            {
                CloseCustomizationPage();
            }
        }
    }

	public void PurchaseNoAds()
	{
		IAPManager.Instance.BuyPremium();
	}

    // Update is called once per frame
    void Update()
    {
        // GetKeyUp fires once per release; Escape also serves as the Android back key.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (BackButtonAction != null)
            {
                BackButtonAction();
            }
        }

        //EDITOR ONLY TESTING
        if (Application.platform == RuntimePlatform.WindowsEditor && Input.GetKeyDown(KeyCode.M))
        {
            ResourceManager.AddCoins(37);
        }
    }

    public void ChangePlanet()
    {
        // If Mars is not accessible, a tutorial is shown instead. Otherwise the planet toggles:
        // Earth goes to Mars, and anything else goes to Earth.
        if (!GameManager.IsPlanetAccessible(Planet.Type.Mars))
        {
            TutorialViewer.ShowIndividualTutorial(TutorialViewer.Tutorial.AccessMars);
            return;
        }

        if (GameManager.CurrentPlanet.Origin == Planet.Type.Earth)
        {
            GameManager.LoadPlanet(Planets.GetPlanet(Planet.Type.Mars));
        }
        else
        {
            GameManager.LoadPlanet(Planets.GetPlanet(Planet.Type.Earth));
        }
    }
}
