/*
 * Runs one flight. StartCountdown enters the Launch state, counts a launch for the current planet
 * and starts Flight, which climbs at a fixed speed after the countdown while one stage burns. Each
 * tap reaches SeparateStage, which hides the burning engine and starts the next burn; a stage left
 * burning for StageBurnTime explodes the rocket. Once all engines are spent, the flight ends
 * either landed on Mars or at its peak.
 */
using System.Collections;
using UnityEngine;

public class Rocket : SingletonBehaviour<Rocket>
{
    public GameObject[] EngineSetup;

    // The burning stage; -1 while none burns.
    int m_stage = -1;
    float m_burnt;
    float m_height;

    void Start()
    {
        InitializeEngines(SaveData.GetLastUsedCustomizationItem());
    }

    public void InitializeEngines(CustomizationItem item)
    {
        for (int i = 0; i < EngineSetup.Length; i++)
        {
            EngineSetup[i].SetActive(i < SaveData.GetEngineCount());
            EngineSetup[i].GetComponent<SpriteRenderer>().sprite = item.Sprite;
        }
    }

    public void StartCountdown()
    {
        GameManager.State = GameState.Launch;
        SaveData.AddLaunchTime(GameManager.CurrentPlanet.Origin);
        IngameUIManager.Instance.OnStartCountdown();
        StartCoroutine(Flight());
    }

    public void SeparateStage()
    {
        // Taps outside the burning phase do nothing.
        if (m_stage < 0)
        {
            return;
        }
        EngineSetup[m_stage].SetActive(false);
        m_stage++;
        m_burnt = 0f;
    }

    IEnumerator Flight()
    {
        // Countdown's 3-2-1.
        yield return new WaitForSeconds(2.25f);
        GameManager game = GameManager.Instance;
        m_stage = 0;
        m_burnt = 0f;
        while (m_stage < SaveData.GetEngineCount())
        {
            // At 50 frames a second, a stage explodes after 100 frames without a tap.
            if (m_burnt >= Constants.StageBurnTime)
            {
                m_stage = -1;
                game.EndFlight(GameManager.EndSituation.Exploded);
                yield break;
            }
            m_burnt += Time.deltaTime;
            // Climbs 100 units a second, so a score of 1000 needs 10 seconds of burning.
            m_height += Constants.StageSpeed * Time.deltaTime;
            game.Score = (int)m_height;
            if (Mars.Instance != null)
            {
                Mars.Instance.Place();
            }
            yield return null;
        }
        m_stage = -1;

        bool landed = GameManager.CurrentPlanet.Origin == Planet.Type.Earth
            && GameManager.IsPlanetEnabled(Planet.Type.Mars)
            && ResourceManager.CurrentPeopleInRocket > 0
            && game.Score >= Constants.MarsDistance;
        game.EndFlight(landed ? GameManager.EndSituation.LandedOnPlanet : GameManager.EndSituation.PeakAchieved);
    }
}
