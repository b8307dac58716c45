/*
 * Groups ten AudioClip fields; SceneBuilder.BuildMenu fills each public field by reflection with a
 * blank clip named after the field.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioClips
{
    public AudioClip spawnPeople;
    public AudioClip rocketConstruct;
    public AudioClip buttonGachaActivate;
    public AudioClip buttonClick;
    public AudioClip countDown03;
    public AudioClip countDown02;
    public AudioClip countDown01;
    public AudioClip gachaScrollTick;
    public AudioClip stopGacha;
    public AudioClip gachaWin;
}
