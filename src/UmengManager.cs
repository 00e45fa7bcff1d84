/*
 * Persists across scene loads and reports app pause, resume and quit to Umeng Analytics so
 * sessions are tracked.
 */
using Umeng;
using UnityEngine;
public class UmengManager : MonoBehaviour {
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Analytics.onPause();
        }
        else
        {
            Analytics.onResume();
        }
    }
    void OnApplicationQuit()
    {
        Analytics.onKillProcess();
    }
}
