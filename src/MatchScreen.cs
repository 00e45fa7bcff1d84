/*
 * Sets the root widget's width from the screen aspect; build scene 0 also starts analytics and
 * loads Menu 1.5 seconds later.
 */
using Umeng;
using UnityEngine;
using UnityEngine.SceneManagement;
public class MatchScreen : MonoBehaviour {
	void Start () {
        UIWidget rootUI = GetComponent<UIWidget>();
        float ratio = (float)Screen.height / Screen.width ;
        // A 1920x1080 screen gives ratio 0.5625, so a root height of 720 becomes a width of 1280.
        rootUI.width = Mathf.CeilToInt(rootUI.height / ratio);
        if(SceneManager.GetActiveScene().buildIndex == 0)
        {
            Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Taptap");
            Invoke("LoadScene", 1.5f);
        }
    }
    void LoadScene()
    {
        SceneManager.LoadSceneAsync("Menu");
    }
}
