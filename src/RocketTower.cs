/*
 * Sets the tower's Y scale to the saved engine count, at start and whenever SetScale runs again.
 */
using UnityEngine;

public class RocketTower : SingletonBehaviour<RocketTower>
{
    void Start()
    {
        SetScale();
    }

    public void SetScale()
    {
        Vector3 scale = transform.localScale;
        scale.y = SaveData.GetEngineCount();
        transform.localScale = scale;
    }
}
