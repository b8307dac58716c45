/*
 * Tints the Image on this object with the current planet's base color at Awake, and its Shadow, if
 * present, with the planet's shadow color.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPerPlanet : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Image>().color = GameManager.CurrentPlanet.Colors.Base;

        Shadow shadow = GetComponent<Shadow>();
        if (shadow)
        {
            shadow.effectColor = GameManager.CurrentPlanet.Colors.Shadow;
        }
    }
}
