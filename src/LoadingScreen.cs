/*
 * Screen-fade transition between scenes. It survives the scene load and fades its image alpha from
 * 0 to 1 over m_fadeTime, then forces opaque black. It runs an optional callback, loads the scene,
 * fades out and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {

    public float m_fadeTime;
    public Image m_image;

    private string m_scene;

    void Start()
    {
        // Kept alive across the load, so the coroutine can finish the fade-out in the new scene.
        DontDestroyOnLoad(gameObject);
    }

    public void StartLoad(string scene, Action actionOnSceneChange = null)
    {
        m_scene = scene;
        StartCoroutine(ColorChangeSequence(actionOnSceneChange));
    }

    IEnumerator ColorChangeSequence(Action actionOnSceneChange)
    {
        float time = 0;
        // c keeps the image's original RGB, so after the black frame the fade-out fades that
        // original colour, not black.
        Color c = m_image.color;

        while (time < 1f)
        {
            c.a = Mathf.Lerp(0, 1f, time);
            m_image.color = c;
            // With an m_fadeTime of 0.5 each fade takes about half a second; with 0 the division
            // gives infinity and the loop ends after one frame.
            time += Time.deltaTime / m_fadeTime;
            yield return null; 
        }

        Color endColor = Color.black;
        endColor.a = 1f;
        m_image.color = endColor;

        // The callback runs while the screen is fully black, just before the scene load is
        // requested.
        if (actionOnSceneChange != null)
            actionOnSceneChange();

        SceneHandler.LoadScene(m_scene);

        time = 0f;

        while (time < 1f)
        {
            c.a = Mathf.Lerp(1, 0, time);
            m_image.color = c;
            time += Time.deltaTime / m_fadeTime;
            yield return null;
        }

        Destroy(gameObject);

    }
}
