/*
 * Runs the settings panel, which scales in whenever it is enabled and scales out on close before
 * hiding. Start looks up its buttons by name, wires their handlers and shows each toggle's sprite
 * from the stored music, sound and guide preferences. It shows the back button only outside the
 * Menu scene and the company sprite only inside it. Each toggle flips its preference between 0 and
 * 1, updates the sprite and applies the change at once: music to the parent's AudioSource, sound
 * to MusicManager and button sounds, guide to the player in the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SetFace : MonoBehaviour
{
    private UIButton musicBtn;
    private UIButton soundBtn;
    private UIButton guideBtn;
    private UIButton closeBtn;
    private UIButton backBtn;
    private GameObject companySprite;
    private TweenScale scale;
    private UISprite musicSprite;
    private UISprite soundSprite;
    private UISprite guideSprite;
    /// <summary>
    /// The tween is cached here rather than in Start because OnEnable runs before Start on the
    /// first enable and needs it.
    /// </summary>
    private void Awake()
    {
        scale = GetComponent<TweenScale>();
    }
    private void OnEnable()
    {
        scale.PlayForward();
    }
    private void Start()
    {
        musicBtn = transform.Find("musicBtn").GetComponent<UIButton>();
        guideBtn = transform.Find("guideBtn").GetComponent<UIButton>();
        soundBtn = transform.Find("soundBtn").GetComponent<UIButton>();
        closeBtn = transform.Find("closeBtn").GetComponent<UIButton>();
        backBtn = transform.Find("backBtn").GetComponent<UIButton>();
        companySprite = transform.Find("companySprite").gameObject;
        closeBtn.onClick.Add(new EventDelegate(this, "OnCloseClick"));
        musicBtn.onClick.Add(new EventDelegate(this, "OnMusicClick"));
        soundBtn.onClick.Add(new EventDelegate(this, "OnSoundClick"));
        guideBtn.onClick.Add(new EventDelegate(this, "OnGuideClick"));
        backBtn.onClick.Add(new EventDelegate(this, "OnBackClick"));
        musicSprite = musicBtn.transform.Find("Sprite").GetComponent<UISprite>();
        soundSprite = soundBtn.transform.Find("Sprite").GetComponent<UISprite>();
        guideSprite = guideBtn.transform.Find("Sprite").GetComponent<UISprite>();
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            backBtn.gameObject.SetActive(false);
        }
        else
        {
            companySprite.SetActive(false);
        }
        if (PlayerPrefs.GetInt("music")==0)
        {
            musicSprite.enabled = false;
        }
        else
        {
            musicSprite.enabled = true;
        }
        if (PlayerPrefs.GetInt("sound")==0)
        {
            soundSprite.enabled = false;
        }
        else
        {
            soundSprite.enabled = true;
        }
        if(PlayerPrefs.GetInt("guide") == 0)  //没启用
        {
            guideSprite.enabled = false;
        }
        else  //启用
        {
            guideSprite.enabled = true;
        }
    }
    void OnCloseClick()
    {
        Menu.BtnSoundManager(closeBtn);
        scale.PlayReverse();
        // HidePanel waits the tween's duration, so the panel deactivates only after the reverse
        // scale has finished.
        StartCoroutine(Menu.HidePanel(gameObject, scale.duration));
        // mark is assigned only by Menu.Start, so it is hidden only in the Menu scene.
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            Menu.mark.SetActive(false);
        }
    }
    void OnMusicClick()
    {
        Menu.BtnSoundManager(musicBtn);
        if (PlayerPrefs.GetInt("music")==0)
        {
            musicSprite.enabled = true;
            PlayerPrefs.SetInt("music", 1);
            // In the Menu scene this parent is the same object whose AudioSource Menu.Init
            // switches, since Menu finds this panel as its sibling.
            transform.parent.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            musicSprite.enabled = false;
            PlayerPrefs.SetInt("music", 0);
            transform.parent.GetComponent<AudioSource>().enabled = false;
        }
    }
    void OnSoundClick()
    {
        if (PlayerPrefs.GetInt("sound")==0)
        {
            soundSprite.enabled = true;
            // The preference is written before BtnSoundManager runs so the button's click sound
            // matches the new state.
            PlayerPrefs.SetInt("sound",1);
            Menu.BtnSoundManager(soundBtn);
            MusicManager._instance.sound = 1;
        }
        else
        {
            soundSprite.enabled = false;
            PlayerPrefs.SetInt("sound", 0);
            Menu.BtnSoundManager(soundBtn);
            MusicManager._instance.sound = 0;
        }
    }
    void OnGuideClick()
    {
        Menu.BtnSoundManager(guideBtn);
        if(PlayerPrefs.GetInt("guide") == 0)  //没启用
        {
            guideSprite.enabled = true;
            PlayerPrefs.SetInt("guide", 1);   //修改存储状态
            // Both branches call Guide after storing the new value; the player is looked up two
            // levels above this panel.
            if(SceneManager.GetActiveScene().name == "Game")
            {
                transform.parent.parent.Find("player").GetComponent<PlayerController>().Guide();
            }
        }
        else
        {
            guideSprite.enabled = false;
            PlayerPrefs.SetInt("guide", 0);
            if (SceneManager.GetActiveScene().name == "Game")
            {
                transform.parent.parent.Find("player").GetComponent<PlayerController>().Guide();
            }
        }
    }
    void OnBackClick()
    {
        SceneManager.LoadSceneAsync("Menu");
    }
}
