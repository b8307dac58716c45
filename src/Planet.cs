/*
 * Plain data for one planet: which planet it is, plus its base and shadow colors.
 */
using System;
using UnityEngine;

public class Planet
{
    public enum Type { Earth, Mars }

    [Serializable]
    public struct ColorSet
    {
        public Color Base;
        public Color Shadow;
    }

    public Type Origin;
    public ColorSet Colors;
}
