/*
 * Saves a screenshot as screenshotz.png in the application data folder.
 */
using UnityEngine;

public class CapTest : MonoBehaviour
{
    void Start()
    {
    }

    void ScreenShot()
    {
        Application.CaptureScreenshot(Application.dataPath + "/screenshotz.png");
    }
}
