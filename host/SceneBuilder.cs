/*
 * Builds the objects of the Init and Menu scenes, which GameHost registers with Engine under those
 * names, and sets each component's fields by direct assignment. BuildInit makes two top-level
 * objects. BuildMenu makes the managers and the world, then a canvas whose pages are filled in by
 * one Build method each, all sharing the IngameUIManager they attach to. A Mars flag, read once
 * from GameManager.CurrentPlanet, decides whether the fuel station and its button exist. Small
 * helpers make named objects, texts, buttons, clips and hidden pages, and three prefabs come from
 * Engine.CreatePrefab.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes as the engine's scene files would: every object that src/ wires, with its
/// fields set. Art is blank: sprites and clips carry a name alone.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Makes the two objects of the start scene: TimeManager, whose object is kept across scene
    /// loads, and Initializer, which is not.
    /// </summary>
    public static void BuildInit()
    {
        GameObject time = Make("TimeManager", null);
        time.AddComponent<TimeManager>();
        Object.DontDestroyOnLoad(time);
        Make("Initializer", null).AddComponent<Initializer>();
    }

    public static void BuildMenu()
    {
        // This reads the static GameManager.CurrentPlanet before this scene's GameManager exists.
        // BuildWorld and BuildMainPage both take the flag, so the fuel station and its button are
        // made together or not at all.
        bool onMars = GameManager.CurrentPlanet.Origin == Planet.Type.Mars;

        GameManager game = Make("GameManager", null).AddComponent<GameManager>();
        // The loading screen is a prefab made by LoadingScreenPrefab rather than an object in this
        // scene.
        game.m_loadingScreenPrefab = LoadingScreenPrefab();

        GameObject audio = Make("AudioManager", null);
        audio.AddComponent<AudioSource>();
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        audioManager.Clips = new AudioClips();
        // GetFields returns the public fields of AudioClips, and each gets a blank clip named
        // after the field, so buttonClick gets a clip named buttonClick; a new public field needs
        // no change here.
        foreach (FieldInfo field in typeof(AudioClips).GetFields())
        {
            field.SetValue(audioManager.Clips, new AudioClip { name = field.Name });
        }

        GameObject input = Make("Input", null);
        input.AddComponent<UserInput>();
        input.AddComponent<SwipeInput>();
        Make("SharePlatform", null).AddComponent<SharePlatform>();

        RocketCustomization customization = Make("RocketCustomization", null).AddComponent<RocketCustomization>();
        // Six items, in this order; the array is sized from this list, so adding a name adds an
        // item with a sprite of the same name and an icon scale of 1.
        string[] items = { "Classic", "Striped", "Golden", "Retro", "Shuttle", "Alien" };
        customization.Items = new CustomizationItem[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            customization.Items[i] = new CustomizationItem { Name = items[i], Sprite = new Sprite { name = items[i] }, IconScaleFactor = 1f };
        }

        BuildWorld(onMars);

        Transform canvas = Make("Canvas", null).transform;
        GameObject background = Make("Background", canvas);
        background.AddComponent<Image>();
        background.AddComponent<Shadow>();
        background.AddComponent<ColorPerPlanet>();

        // The coin display starts before the manager, whose start may already pay welcome coins.
        CoinDisplay coins = Make("Coins", canvas).AddComponent<CoinDisplay>();
        // CoinDisplay is set on the manager before BuildHud, which reads ui.CoinDisplay to hang
        // the coin visuals under it.
        IngameUIManager ui = Make("IngameUIManager", canvas).AddComponent<IngameUIManager>();
        ui.CoinDisplay = coins;
        // BuildHud must run before BuildMainPage, which puts ui.PeopleDisplay.gameObject into
        // m_colonizationAssets; in the other order that step would throw a NullReferenceException.
        BuildHud(ui, canvas);
        BuildMainPage(ui, canvas, onMars);
        BuildCustomization(ui, canvas);
        BuildGacha(ui, canvas);
        BuildGameOver(ui, canvas);
        BuildPages(ui, canvas);
        BuildCountdown(canvas);
    }

    private static void BuildWorld(bool onMars)
    {
        Rocket rocket = Make("Rocket", null).AddComponent<Rocket>();
        // Ten stages, named Stage1 to Stage10 so that EngineSetup[0] is Stage1, each a child of
        // the rocket with its own SpriteRenderer.
        rocket.EngineSetup = new GameObject[10];
        for (int i = 0; i < rocket.EngineSetup.Length; i++)
        {
            rocket.EngineSetup[i] = Make("Stage" + (i + 1), rocket.transform);
            rocket.EngineSetup[i].AddComponent<SpriteRenderer>();
        }

        Make("RocketTower", null).AddComponent<RocketTower>();
        RocketEffects effects = Make("RocketEffects", null).AddComponent<RocketEffects>();
        effects.m_constructParticle = Make("ConstructParticle", effects.transform).AddComponent<ParticleSystem>();
        ExplosionFlash flash = Make("ExplosionFlash", null).AddComponent<ExplosionFlash>();
        // The flash's Animation holds the single 0.5-second Flash clip, which Anim also makes its
        // default clip.
        flash.m_animation = Anim(flash.gameObject, Clip("Flash", 0.5f));

        if (onMars)
        {
            // Four upgrade objects named Upgrade0 to Upgrade3, zero-based unlike the rocket
            // stages, all children of the station, which exists only on Mars.
            FuelStation station = Make("FuelStation", null).AddComponent<FuelStation>();
            station.m_upgrades = new GameObject[4];
            for (int i = 0; i < station.m_upgrades.Length; i++)
            {
                station.m_upgrades[i] = Make("Upgrade" + i, station.transform);
            }
            station.m_constructParticle = Make("StationParticle", station.transform).AddComponent<ParticleSystem>();
        }

        // The surface that the rocket flies to: ground on the Mars layer, the box that settlers
        // spawn in, and the nodes.
        Mars mars = Make("Mars", null).AddComponent<Mars>();
        GameObject ground = Make("Ground", mars.transform);
        ground.layer = LayerMask.NameToLayer("Mars");
        // A box of 300 by 10 by 300 centred at local y -5 spans local y -10 to 0, so its top face
        // lies level with the Mars object's origin.
        ground.AddComponent<BoxCollider>().size = new Vector3(300f, 10f, 300f);
        ground.transform.localPosition = new Vector3(0f, -5f, 0f);
        GameObject area = Make("PeopleArea", mars.transform);
        // The people area box is 60 by 10 by 60 centred at local y 10, so it spans local y 5 to
        // 15, above the ground's top at 0.
        area.AddComponent<BoxCollider>().size = new Vector3(60f, 10f, 60f);
        area.transform.localPosition = new Vector3(0f, 10f, 0f);
        mars.m_peopleArea = area.GetComponent<BoxCollider>();
        mars.LandNode = Make("LandNode", mars.transform).transform;
        // The land node sits at local y 10, inside the people area and 10 above the ground's top;
        // once Mars moves to y 5000, that puts it at world y 5010.
        mars.LandNode.localPosition = new Vector3(0f, 10f, 0f);
        mars.CameraNode = Make("CameraNode", mars.transform).transform;
        mars.m_centerNode = Make("CenterNode", mars.transform).transform;
        // Placed after its children are made, as they keep their world position when parented.
        mars.transform.position = new Vector3(0f, 5000f, 0f);
        mars.m_maxRadiusForSpeechBubble = 40f;
        mars.m_personPrefab = SettlerPrefab();
    }

    private static void BuildHud(IngameUIManager ui, Transform canvas)
    {
        // The coin visuals hang under the Coins object made in BuildMenu; the amount text starts
        // at "0" and the added-amount text starts empty.
        ui.CoinDisplay.m_visuals = Make("CoinVisuals", ui.CoinDisplay.transform);
        ui.CoinDisplay.m_amountText = MakeText("CoinAmount", ui.CoinDisplay.m_visuals.transform, "0");
        ui.CoinDisplay.m_addAmountText = MakeText("CoinAdd", ui.CoinDisplay.m_visuals.transform, "");

        ui.PeopleDisplay = Make("People", canvas).AddComponent<PeopleDisplay>();
        ui.PeopleDisplay.m_visuals = Make("PeopleVisuals", ui.PeopleDisplay.transform);
        ui.PeopleDisplay.m_amountText = MakeText("PeopleAmount", ui.PeopleDisplay.m_visuals.transform, "0");
        // PlanetIcons turns NextPlanet into a ButtonPlanets with three icon texts; NextPlanet has
        // no Button, so GameHost's click command reports no button for it.
        ui.PeopleDisplay.m_buttonPlanets = PlanetIcons(Make("NextPlanet", ui.PeopleDisplay.m_visuals.transform));

        ui.TopButtons = Make("TopButtons", canvas).AddComponent<GenericContainer>();
        ui.TopButtons.m_appearAnim = Clip("Appear", 0.3f);
        // The Appear event fires at time 0, its start, and the Disappear event at 0.3, that clip's
        // full length; their function names match TopButtonsClipEvents methods on the same object.
        ui.TopButtons.m_appearAnim.AddEvent(new AnimationEvent { time = 0f, functionName = "ShowButtons" });
        ui.TopButtons.m_disappearClip = Clip("Disappear", 0.3f);
        ui.TopButtons.m_disappearClip.AddEvent(new AnimationEvent { time = 0.3f, functionName = "HideButtons" });
        ui.TopButtons.m_animator = Anim(ui.TopButtons.gameObject, ui.TopButtons.m_appearAnim, ui.TopButtons.m_disappearClip);
        Transform top = ui.TopButtons.transform;
        // These four buttons are the ones HideButtons and ShowButtons switch off and on; each
        // calls an IngameUIManager method when clicked.
        ui.TopButtons.gameObject.AddComponent<TopButtonsClipEvents>().m_buttons = new[]
        {
            MakeButton("Settings", top, "SETTINGS", ui.OpenSettings),
            MakeButton("Rank", top, "RANK", ui.OpenRankPage),
            MakeButton("Help", top, "HELP", ui.OpenTutorial),
            MakeButton("NoAds", top, "NO ADS", ui.PurchaseNoAds)
        };

        // The casualty notice and the planet welcome are built hidden; PlanetText, a child of
        // PlanetWelcome, is hidden along with it.
        ui.m_dead = MakeText("CasualtyNotice", canvas, "PASSENGERS LOST").gameObject;
        ui.m_dead.SetActive(false);
        ui.m_planetWelcome = Make("PlanetWelcome", canvas);
        ui.m_planetText = MakeText("PlanetText", ui.m_planetWelcome.transform, "");
        ui.m_planetWelcome.SetActive(false);
    }

    private static void BuildMainPage(IngameUIManager ui, Transform canvas, bool onMars)
    {
        ui.MainPage = Make("MainPage", canvas).AddComponent<MainPage>();
        Transform content = (ui.MainPage.m_content = Make("MainContent", ui.MainPage.transform)).transform;

        // The listener is added after the component because MakeButton runs before the
        // ButtonStartIgnition instance exists, so the null action leaves onClick empty until here.
        ButtonStartIgnition ignition = MakeButton("Ignition", content, "LAUNCH", null).AddComponent<ButtonStartIgnition>();
        ignition.GetComponent<Button>().onClick.AddListener(ignition.StartIgnition);

        // A null label gives AddPiece no Text of its own; its price shows in the PiecePrice child
        // text instead.
        ButtonAddPiece piece = MakeButton("AddPiece", content, null, null).AddComponent<ButtonAddPiece>();
        piece.GetComponent<Button>().onClick.AddListener(piece.AddPiece);
        piece.m_priceText = MakeText("PiecePrice", piece.transform, "");
        piece.m_coinIcon = Make("PieceCoinIcon", piece.transform).AddComponent<Image>();
        piece.m_textDisabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        piece.m_iconDisabledColor = new Color(0.4f, 0.4f, 0.4f, 1f);
        piece.m_textEnabledColor = Color.white;
        piece.m_tutorial = Tutorial("AddPieceTutorial", piece.transform, "BUY A STAGE!");

        ui.m_enginePieceCountTexts = new[] { MakeText("Stages", content, ""), MakeText("StagesTower", canvas, "") };

        // AddPeople is a plain object, not a button; its two child groups each hold one price
        // text, with the active group's text first in m_priceTexts.
        GameObject people = Make("AddPeople", content);
        ButtonAddPeople addPeople = people.AddComponent<ButtonAddPeople>();
        addPeople.m_contentActive = Make("AddPeopleActive", people.transform);
        addPeople.m_contentNotActive = Make("AddPeopleNotActive", people.transform);
        addPeople.m_priceTexts = new[]
        {
            MakeText("PeoplePrice", addPeople.m_contentActive.transform, ""),
            MakeText("PeoplePriceNotActive", addPeople.m_contentNotActive.transform, ""),
        };
        addPeople.m_tutorial = Tutorial("AddPeopleTutorial", people.transform, "ADD PEOPLE!");

        // One ButtonPlanets serves both ui.ButtonPlanets and the main page's m_buttonPlanets, and
        // the tutorial text is its child.
        GameObject planet = MakeButton("Planet", content, null, ui.ChangePlanet);
        ui.ButtonPlanets = ui.MainPage.m_buttonPlanets = PlanetIcons(planet);
        ui.ButtonPlanets.m_tutorial = Tutorial("PlanetTutorial", planet.transform, "TRAVEL TO MARS!");
        // MarsLocked is the one object in m_notColonizationAssets, set against AddPeople, Planet
        // and the people display in m_colonizationAssets.
        GameObject locked = MakeButton("MarsLocked", content, "MARS LOCKED", ui.OpenMarsLockedTutorial);
        ui.m_colonizationAssets = new[] { people, planet, ui.PeopleDisplay.gameObject };
        ui.m_notColonizationAssets = new[] { locked };

        GameObject customize = MakeButton("Customize", content, "CUSTOMIZE", ui.OpenCustomizationPage);
        ui.MainPage.m_customizationIcon = Make("CustomizationIcon", customize.transform).AddComponent<Image>();

        if (onMars)
        {
            // Built the same way as AddPiece, plus a Shadow, a station icon and one more disabled
            // colour, a dark grey.
            ButtonFuelStation fuel = MakeButton("FuelStationButton", content, null, null).AddComponent<ButtonFuelStation>();
            fuel.GetComponent<Button>().onClick.AddListener(fuel.Buy);
            fuel.gameObject.AddComponent<Shadow>();
            fuel.m_priceText = MakeText("FuelStationPrice", fuel.transform, "");
            fuel.m_coinIcon = Make("FuelCoinIcon", fuel.transform).AddComponent<Image>();
            fuel.m_stationIcon = Make("FuelStationIcon", fuel.transform).AddComponent<Image>();
            fuel.m_textDisabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fuel.m_iconDisabledColor = new Color(0.4f, 0.4f, 0.4f, 1f);
            fuel.m_textEnabledColor = Color.white;
            fuel.m_disabledColor = new Color(0.3f, 0.3f, 0.3f, 1f);
            fuel.m_tutorial = Tutorial("FuelStationTutorial", fuel.transform, "UPGRADE THE FUEL STATION!");
        }

        BestScoreDisplay best = Make("BestScore", ui.MainPage.transform).AddComponent<BestScoreDisplay>();
        best.m_content = Make("BestScoreContent", best.transform);
        best.m_scoreText = MakeText("BestScoreText", best.m_content.transform, "");
        ui.MainPage.m_bestScoreDisplay = best;

        // Continue and Share are children of MainPage, outside MainContent, and start inactive;
        // GameHost.Find skips inactive objects, so click Continue reports no button until
        // something activates it.
        ButtonRestart restart = MakeButton("Continue", ui.MainPage.transform, "CONTINUE", null).AddComponent<ButtonRestart>();
        restart.GetComponent<Button>().onClick.AddListener(restart.Restart);
        ui.MainPage.m_afterLandingButtons = new[] { MakeButton("Share", ui.MainPage.transform, "SHARE", ui.ShareScreenshot), restart.gameObject };
        foreach (GameObject button in ui.MainPage.m_afterLandingButtons)
        {
            button.SetActive(false);
        }
    }

    private static void BuildCustomization(IngameUIManager ui, Transform canvas)
    {
        // The grid that button cells go into sits inside a ScrollRect inside the hidden content;
        // Back and Prize Draw call the UI manager.
        CustomizationPage page = Make("CustomizationPage", canvas).AddComponent<CustomizationPage>();
        ui.CustomizationPage = page;
        page.m_content = Make("CustomizationContent", page.transform);
        page.m_scrollRect = Make("Scroll", page.m_content.transform).AddComponent<ScrollRect>();
        page.m_buttonParent = Make("Grid", page.m_scrollRect.transform).transform;
        MakeButton("CloseCustomization", page.m_content.transform, "BACK", ui.CloseCustomizationPage);
        MakeButton("OpenGacha", page.m_content.transform, "PRIZE DRAW", ui.OpenGachaPage);
        page.m_content.SetActive(false);

        // The cell prefab comes from Engine.CreatePrefab instead of MakeButton and carries no
        // label text; each cell's click calls AssignItem on its own CustomizationButton.
        GameObject prefab = Engine.CreatePrefab("CustomizationButton");
        prefab.AddComponent<Image>();
        Button button = prefab.AddComponent<Button>();
        prefab.AddComponent<ButtonClickAudio>();
        CustomizationButton cell = prefab.AddComponent<CustomizationButton>();
        button.onClick.AddListener(cell.AssignItem);
        cell.m_unlockedContent = Make("Unlocked", prefab.transform);
        cell.m_iconImage = Make("Icon", cell.m_unlockedContent.transform).AddComponent<Image>();
        cell.m_lockedContent = MakeText("Locked", prefab.transform, "LOCKED").gameObject;
        cell.m_selectedHighlighter = MakeText("Selected", prefab.transform, "SELECTED").gameObject;
        page.m_buttonPrefab = prefab;
    }

    private static void BuildGacha(IngameUIManager ui, Transform canvas)
    {
        GachaPage gacha = Make("GachaPage", canvas).AddComponent<GachaPage>();
        ui.GachaPage = gacha;
        gacha.m_animClipAppear = Clip("GachaAppear", 0.4f);
        gacha.m_animClipDisappear = Clip("GachaDisappear", 0.4f);
        gacha.m_animator = Anim(gacha.gameObject, gacha.m_animClipAppear, gacha.m_animClipDisappear);
        // The page owns a top-level object named MainCamera, which is not placed under the canvas.
        gacha.m_camera = Make("MainCamera", null);
        gacha.m_content = Make("GachaContent", gacha.transform);
        Transform content = gacha.m_content.transform;

        gacha.m_scrollTextContent = Make("ScrollText", content);
        gacha.m_loopingText = MakeText("LoopingText", gacha.m_scrollTextContent.transform, "WIN A NEW ROCKET!").gameObject.AddComponent<ScrollingLoopingText>();
        gacha.m_loopingText.m_speed = 100f;
        gacha.m_loopingText.m_loopWidth = 600f;

        gacha.m_scrollPrizesContent = Make("ScrollPrizes", content);
        GameObject reel = Make("Reel", gacha.m_scrollPrizesContent.transform);
        reel.AddComponent<GachaAudioProxy>();
        // The 3.5-second Prize clip fires PlayAudio 14 times, at 0.2, 0.4 and so on up to 2.8
        // seconds, then PlayEnd at 3 and PlayReward at 3.3, all before the clip ends. The events
        // go to the Reel object, which carries GachaAudioProxy.
        AnimationClip prize = Clip("Prize", 3.5f);
        for (int i = 1; i <= 14; i++)
        {
            prize.AddEvent(new AnimationEvent { time = i * 0.2f, functionName = "PlayAudio" });
        }
        prize.AddEvent(new AnimationEvent { time = 3f, functionName = "PlayEnd" });
        prize.AddEvent(new AnimationEvent { time = 3.3f, functionName = "PlayReward" });
        gacha.m_prizeAnimator = Anim(reel, prize);
        // Five reel items, ReelItem1 to ReelItem5, plus one PrizeItem, each a child of Reel with
        // an Image set as its m_image.
        gacha.m_gachaItems = new GachaScrollItem[5];
        for (int i = 0; i < gacha.m_gachaItems.Length; i++)
        {
            gacha.m_gachaItems[i] = Make("ReelItem" + (i + 1), reel.transform).AddComponent<GachaScrollItem>();
            gacha.m_gachaItems[i].m_image = gacha.m_gachaItems[i].gameObject.AddComponent<Image>();
        }
        gacha.m_actualGachaItem = Make("PrizeItem", reel.transform).AddComponent<GachaScrollItem>();
        gacha.m_actualGachaItem.m_image = gacha.m_actualGachaItem.gameObject.AddComponent<Image>();

        // BuyGacha is made with Make, so it has no Button component; its four state texts are its
        // children, and its one price text sits in a one-element array.
        ButtonBuyGacha buy = Make("BuyGacha", content).AddComponent<ButtonBuyGacha>();
        gacha.m_buyButton = buy;
        buy.m_upContent = MakeText("BuyUp", buy.transform, "BUY").gameObject;
        buy.m_downContent = MakeText("BuyDown", buy.transform, "BUYING").gameObject;
        buy.m_notAvailableContent = MakeText("BuyNotAvailable", buy.transform, "NOT ENOUGH COINS").gameObject;
        buy.m_allOutContent = MakeText("BuyAllOut", buy.transform, "ALL ROCKETS OWNED").gameObject;
        buy.m_priceTexts = new[] { MakeText("GachaPrice", buy.transform, "") };
        gacha.m_closeButton = MakeButton("CloseGacha", content, "CLOSE", gacha.Close);
        gacha.m_rewardParticle = Make("RewardParticle", content).AddComponent<ParticleSystem>();
        gacha.m_content.SetActive(false);
    }

    private static void BuildGameOver(IngameUIManager ui, Transform canvas)
    {
        GameOverPage page = Make("GameOverPage", canvas).AddComponent<GameOverPage>();
        ui.GameOverPage = page;
        page.m_content = Make("GameOverContent", page.transform);
        Transform content = page.m_content.transform;
        page.m_topic = MakeText("Topic", content, "");
        page.m_retryButton = MakeButton("Retry", content, "RETRY", page.Restart).transform;
        page.m_rewardButton = MakeButton("Reward", content, "WATCH AN AD", page.ShowRewardedVideo);
        page.m_rewardText = MakeText("RewardAmount", page.m_rewardButton.transform, "");
        page.m_squarePos = Make("SquarePos", content).AddComponent<RectTransform>();
        page.m_adResultContent = Make("AdResult", content);
        page.m_adResultText = MakeText("AdResultText", page.m_adResultContent.transform, "");
        MakeButton("CloseAdResult", page.m_adResultContent.transform, "OK", page.CloseAdResult);
        page.m_adResultContent.SetActive(false);
        MakeButton("Facebook", content, "FACEBOOK", page.OpenFacebook);
        // The two social entries are plain Texts, not buttons, so the click command cannot reach
        // them.
        page.m_socialButtons = new[] { MakeText("Leaderboard", content, "LEADERBOARD").gameObject, MakeText("Achievements", content, "ACHIEVEMENTS").gameObject };
        page.m_content.SetActive(false);
    }

    private static void BuildPages(IngameUIManager ui, Transform canvas)
    {
        // Each of these pages comes from Page, which adds a title, a Close button and hidden
        // content; extra controls go into that content.
        ui.SettingsPage = Page<SettingsPage>("SettingsPage", canvas, "SETTINGS");
        MakeButton("Audio", ui.SettingsPage.m_content.transform, "SOUND ON/OFF", ui.SettingsPage.ToggleAudio);

        ui.RankPage = Page<RankPage>("RankPage", canvas, "RANK");
        ui.RankPage.m_rankText = MakeText("RankText", ui.RankPage.m_content.transform, "");
        ui.RankPage.m_peopleText = MakeText("RankPeopleText", ui.RankPage.m_content.transform, "");

        ui.RankUpPage = Page<RankUpPage>("RankUpPage", canvas, "NEW RANK!");
        ui.RankUpPage.m_rankText = MakeText("RankUpText", ui.RankUpPage.m_content.transform, "");

        ui.WelcomePage = Page<WelcomePage>("WelcomePage", canvas, "WELCOME BACK! COINS EARNED WHILE AWAY:");
        ui.WelcomePage.m_coinsText = MakeText("WelcomeCoins", ui.WelcomePage.m_content.transform, "");

        ui.QuitDialog = Page<QuitDialog>("QuitDialog", canvas, "QUIT THE GAME?");
        MakeButton("Quit", ui.QuitDialog.m_content.transform, "QUIT", ui.QuitDialog.Quit);

        // The pause dialog resumes through its own button or back; it has no Close.
        ui.PauseDialog = Make("PauseDialog", canvas).AddComponent<PauseDialog>();
        // Built by hand the way Page builds a page, but with a Resume button in place of Close.
        ui.PauseDialog.m_content = Make("PauseContent", ui.PauseDialog.transform);
        MakeText("PauseTitle", ui.PauseDialog.m_content.transform, "PAUSED");
        MakeButton("Resume", ui.PauseDialog.m_content.transform, "RESUME", ui.PauseDialog.Resume);
        ui.PauseDialog.m_content.SetActive(false);

        ui.TutorialViewer = Make("TutorialViewer", canvas).AddComponent<TutorialViewer>();
        // The viewer holds four tutorial pages in this order, each its own child with a Close
        // button; MarsLockedTutorial is separate and hangs on the canvas.
        ui.TutorialViewer.m_tutorials = new[]
        {
            Page<TutorialPage>("HowToPlay", ui.TutorialViewer.transform, "HOW TO PLAY: LAUNCH, THEN TAP TO DROP EACH STAGE BEFORE IT BURNS OUT"),
            Page<TutorialPage>("WelcomeToMars", ui.TutorialViewer.transform, "WELCOME TO MARS"),
            Page<TutorialPage>("MarsUnlock", ui.TutorialViewer.transform, "MARS COLONIZATION UNLOCKED"),
            Page<TutorialPage>("AccessMars", ui.TutorialViewer.transform, "LAND PEOPLE ON MARS TO TRAVEL THERE"),
        };
        ui.MarsLockedTutorial = Page<TutorialPage>("MarsLockedTutorial", canvas, "MARS UNLOCKS AT 6 STAGES");
    }

    private static void BuildCountdown(Transform canvas)
    {
        // Only TapToStart stays visible at first; the countdown container and the timer, which
        // carries the Notify clip, start inactive.
        Countdown countdown = Make("Countdown", canvas).AddComponent<Countdown>();
        countdown.m_countDownContainer = Make("CountdownContainer", countdown.transform);
        countdown.m_countdownText = MakeText("CountdownText", countdown.m_countDownContainer.transform, "");
        countdown.m_tapToStart = MakeText("TapToStart", countdown.transform, "TAP TO LAUNCH");
        countdown.m_timerContent = Make("Timer", countdown.transform);
        countdown.m_hours = MakeText("Hours", countdown.m_timerContent.transform, "");
        countdown.m_minutes = MakeText("Minutes", countdown.m_timerContent.transform, "");
        countdown.m_seconds = MakeText("Seconds", countdown.m_timerContent.transform, "");
        countdown.m_notifyTimerAnim = Anim(countdown.m_timerContent, Clip("Notify", 0.5f));
        countdown.m_timerContent.SetActive(false);
        countdown.m_countDownContainer.SetActive(false);
    }

    private static GameObject LoadingScreenPrefab()
    {
        // The loading screen image starts as black with zero alpha, fully transparent, and
        // m_fadeTime is 0.5.
        GameObject prefab = Engine.CreatePrefab("LoadingScreen");
        LoadingScreen loading = prefab.AddComponent<LoadingScreen>();
        loading.m_image = prefab.AddComponent<Image>();
        loading.m_image.color = new Color(0f, 0f, 0f, 0f);
        loading.m_fadeTime = 0.5f;
        return prefab;
    }

    private static GameObject SettlerPrefab()
    {
        GameObject prefab = Engine.CreatePrefab("Settler");
        PeopleOnMars person = prefab.AddComponent<PeopleOnMars>();
        // The speech bubble is a child of the settler prefab, with its own 3-second Speech clip
        // and a TextMesh, not a UI Text, for its words; it starts inactive.
        GameObject bubble = Make("SpeechBubble", prefab.transform);
        person.m_speechBubbleClip = Clip("Speech", 3f);
        person.m_speechBubble = Anim(bubble, person.m_speechBubbleClip);
        person.m_text = Make("SpeechText", bubble.transform).AddComponent<TextMesh>();
        bubble.SetActive(false);
        return prefab;
    }

    private static ButtonPlanets PlanetIcons(GameObject owner)
    {
        ButtonPlanets planets = owner.AddComponent<ButtonPlanets>();
        planets.m_iconEarth = MakeText("EarthIcon", owner.transform, "EARTH").gameObject;
        planets.m_iconMars = MakeText("MarsIcon", owner.transform, "MARS").gameObject;
        planets.m_iconEuropa = MakeText("EuropaIcon", owner.transform, "EUROPA").gameObject;
        return planets;
    }

    /// <summary>
    /// Makes a page of type T with a content child holding a title text and a Close button wired to
    /// the page's Close, then hides the content; callers add more to m_content.
    /// </summary>
    private static T Page<T>(string name, Transform parent, string title) where T : UIPage
    {
        T page = Make(name, parent).AddComponent<T>();
        page.m_content = Make(name + "Content", page.transform);
        MakeText(name + "Title", page.m_content.transform, title);
        MakeButton("Close", page.m_content.transform, "CLOSE", page.Close);
        page.m_content.SetActive(false);
        return page;
    }

    private static GameObject Tutorial(string name, Transform parent, string text)
    {
        GameObject tutorial = MakeText(name, parent, text).gameObject;
        tutorial.SetActive(false);
        return tutorial;
    }

    /// <summary>
    /// With no parent the object stays at the root. Otherwise SetParent keeps its world position,
    /// and because new objects start at the origin, a child of a parent away from the origin gets
    /// the opposite offset as its local position.
    /// </summary>
    private static GameObject Make(string name, Transform parent)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            obj.transform.SetParent(parent);
        }
        return obj;
    }

    private static Text MakeText(string name, Transform parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Every button gets an Image, a Button and a ButtonClickAudio. A null label leaves it without
    /// a Text, and a null action leaves onClick empty for the caller to wire.
    /// </summary>
    private static GameObject MakeButton(string name, Transform parent, string label, UnityAction action)
    {
        GameObject obj = Make(name, parent);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        obj.AddComponent<ButtonClickAudio>();
        if (label != null)
        {
            obj.AddComponent<Text>().text = label;
        }
        if (action != null)
        {
            button.onClick.AddListener(action);
        }
        return obj;
    }

    private static AnimationClip Clip(string name, float length)
    {
        // A blank clip that carries only a name and a length in seconds; callers add any events.
        return new AnimationClip { name = name, length = length };
    }

    private static Animation Anim(GameObject owner, params AnimationClip[] clips)
    {
        // Each clip is registered under its own name and the first becomes the default. With no
        // clips, clips[0] would throw IndexOutOfRangeException; every call here passes at least
        // one.
        Animation animation = owner.AddComponent<Animation>();
        foreach (AnimationClip clip in clips)
        {
            animation.AddClip(clip, clip.name);
        }
        animation.clip = clips[0];
        return animation;
    }
}
