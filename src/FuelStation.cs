/*
 * Shows the saved fuel station level by activating only the matching upgrade object, optionally
 * with a construction particle burst; a level outside the array leaves every upgrade hidden.
 */
using UnityEngine;

public class FuelStation : SingletonBehaviour<FuelStation>
{
    // One a level.
    public GameObject[] m_upgrades;
    public ParticleSystem m_constructParticle;

    void Start()
    {
        SetLevel(SaveData.GetFuelStationLevel(), false);
    }

    public void SetLevel(int level, bool animate)
    {
        for (int i = 0; i < m_upgrades.Length; i++)
        {
            m_upgrades[i].SetActive(i == level);
        }
        if (animate)
        {
            m_constructParticle.Play();
        }
    }
}
