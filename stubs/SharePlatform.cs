// Stand-in for the native share sheet and screen capture: prints the share.
using System.Collections;
using UnityEngine;

public class SharePlatform : SingletonBehaviour<SharePlatform>
{
    private string m_screenshot;

    public void TakeScreenshot(float delay)
    {
        StartCoroutine(Capture(delay));
    }

    IEnumerator Capture(float delay)
    {
        yield return new WaitForSeconds(delay);
        m_screenshot = "screenshot.png";
    }

    public void Share()
    {
        Debug.Log(m_screenshot == null ? "[share]" : "[share] " + m_screenshot);
    }
}
