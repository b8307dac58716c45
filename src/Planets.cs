/*
 * Builds one fixed Planet per type and finds it by casting the type to an index, so the array
 * order must match the enum order.
 */
using UnityEngine;

public static class Planets
{
    static readonly Planet[] s_planets =
    {
        Make(Planet.Type.Earth, new Color(0.2f, 0.5f, 0.9f), new Color(0.1f, 0.3f, 0.6f)),
        Make(Planet.Type.Mars, new Color(0.85f, 0.3f, 0.2f), new Color(0.55f, 0.15f, 0.1f))
    };

    static Planet Make(Planet.Type type, Color color, Color shadow)
    {
        return new Planet { Origin = type, Colors = new Planet.ColorSet { Base = color, Shadow = shadow } };
    }

    public static Planet GetPlanet(Planet.Type type) => s_planets[(int)type];
}
