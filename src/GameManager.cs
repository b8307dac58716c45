/*
 * Holds the flight state and ends flights. EndFlight sets GameOver, turns input off, keeps the
 * best score, pays one coin per ten score and then does the UI and people work for the given
 * ending. LoadPlanet opens a loading screen with a callback that saves the new planet, and it sets
 * a static flag; the next Start clears that flag and raises OnPlanetHasChanged once. CurrentPlanet
 * is always looked up from the saved planet.
 */
using System;
using UnityEngine;

public class GameManager : SingletonBehaviour<GameManager>
{
    public enum EndSituation { None, Exploded, PeakAchieved, LandedOnPlanet }

    public static GameState State;
    public static Action OnPlanetHasChanged;
    /// <summary>
    /// Static so it outlives the scene load started by LoadPlanet.
    /// </summary>
    static bool s_planetChanged;

    public GameObject m_loadingScreenPrefab;

    public EndSituation EndReason { get; private set; }
    public int Score;

    public static Planet CurrentPlanet => Planets.GetPlanet(SaveData.GetCurrentPlanet());

    void Start()
    {
        State = GameState.PreLaunch;
        if (s_planetChanged)
        {
            s_planetChanged = false;
            OnPlanetHasChanged?.Invoke();
        }
    }

    public static bool IsPlanetEnabled(Planet.Type type) =>
        type == Planet.Type.Earth || SaveData.GetEngineCount() >= Constants.EnginesToEnableMars;

    /// <summary>
    /// Mars is accessible only once at least one person lives there.
    /// </summary>
    public static bool IsPlanetAccessible(Planet.Type type) =>
        type == Planet.Type.Earth || ResourceManager.CurrentPeopleInMars > 0;

    public static void LoadPlanet(Planet planet)
    {
        GameObject screen = Instantiate(Instance.m_loadingScreenPrefab);
        screen.GetComponent<LoadingScreen>().StartLoad("Menu", () => SaveData.SaveCurrentPlanet(planet.Origin));
        s_planetChanged = true;
    }

    public bool IsMarsReachedMinus() => Score >= Constants.MarsDistance - Constants.MarsApproachDistance;

    public void EndFlight(EndSituation reason)
    {
        EndReason = reason;
        State = GameState.GameOver;
        UserInput.SetInput(false);
        if (Score > SaveData.GetBestScore())
        {
            SaveData.SaveBestScore(Score);
        }
        // Integer division: a score of 257 pays 25 coins.
        ResourceManager.AddCoins(Score / Constants.ScorePerCoin);

        IngameUIManager ui = IngameUIManager.Instance;
        ui.GameOverPage.SetTopic(Score + " m");
        switch (reason)
        {
            case EndSituation.Exploded:
                ui.OnRocketExplosion();
                ResourceManager.ClearPeopleInRocket();
                break;
            case EndSituation.PeakAchieved:
                ui.OnPeakAchieved();
                break;
            case EndSituation.LandedOnPlanet:
                // LandPeople gets the rocket's count before MovePeopleToMars empties it.
                Mars.Instance.LandPeople(ResourceManager.CurrentPeopleInRocket);
                ResourceManager.MovePeopleToMars();
                ui.ShowButtonsOnPlanetAfterLanding();
                break;
        }
    }
}
