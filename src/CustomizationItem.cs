/*
 * Serializable rocket skin data; SaveData stores ownership and the equipped skin under its Name.
 */
using System;
using UnityEngine;

[Serializable]
public class CustomizationItem
{
    public string Name;
    public Sprite Sprite;
    public float IconScaleFactor = 1f;
}
