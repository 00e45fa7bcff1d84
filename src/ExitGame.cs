/*
 * On Android only, quits the application when Escape, which Unity reports for the device back
 * button, is pressed.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    private bool isAndroid;
    private void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            isAndroid = true;
        }
    }
    private void Update()
    {
        if (isAndroid && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
