/*
 * Drives the main menu: Start finds its child widgets and sibling panels by name, wires the
 * buttons to handlers through NGUI event delegates, then Init seeds or reads saved preferences.
 * The first run is detected by the "once" key still reading 0, and it stores default gold, music,
 * sound, guide and role values plus a random guest name. The static mark object and the HidePanel
 * and BtnSoundManager helpers are shared with the settings and shop panels. Starting checks the
 * name, saves it and loads the Game scene once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Menu : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start from the parent; other panels read it, so it is only valid once a Menu has
    /// started.
    /// </summary>
    public static GameObject mark;
    private UIButton setBtn;
    private UIButton startBtn;
    private UIButton shopBtn;
    private UILabel nameLabel;
    private UILabel goldLabel;
    private GameObject setFace;
    private GameObject shopFace;
    private AudioSource _audio;
    /// <summary>
    /// Becomes 1 after a valid start so further clicks cannot queue another scene load.
    /// </summary>
    private int startCount;

    private void Start()
    {
        mark = transform.parent.Find("mark").gameObject;
        setBtn = transform.Find("setBtn").GetComponent<UIButton>();
        startBtn = transform.Find("startBtn").GetComponent<UIButton>();
        shopBtn = transform.Find("shopBtn").GetComponent<UIButton>();
        nameLabel = transform.Find("nameLabel").GetComponent<UILabel>();
        goldLabel = transform.Find("goldLabel").GetComponent<UILabel>();
        setBtn.onClick.Add(new EventDelegate(this, "OnSetClick"));
        startBtn.onClick.Add(new EventDelegate(this, "OnStartClick"));
        shopBtn.onClick.Add(new EventDelegate(this, "OnShopClick"));
        setFace = transform.parent.Find("setFace").gameObject;
        shopFace = transform.parent.Find("shopFace").gameObject;
        _audio = transform.parent.GetComponent<AudioSource>();
        Init();
    }

    void Init()
    {
        if (PlayerPrefs.GetInt("once") == 0)
        {
            PlayerPrefs.SetInt("gold", 0);
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.SetInt("guide", 1);
            PlayerPrefs.SetInt("role_0", 1);
            PlayerPrefs.SetString("useRole", "role_0");
            // The upper bound is exclusive, so num is 0 to 998, and the three branches pad it to
            // six digits after the same prefix: 7 becomes 000007, 42 becomes 000042 and 512
            // becomes 000512.
            int num = Random.Range(0, 999);
            string name;
            if (num < 10)
            {
                name = "游客00000" + num.ToString();
            }
            else if (num >= 10 && num < 100)
            {
                name = "游客0000" + num.ToString();
            }
            else
            {
                name = "游客000" + num.ToString();
            }
            nameLabel.text = name;
            PlayerPrefs.SetString("name", name);
            PlayerPrefs.SetInt("once",1);
        }
        else
        {
            nameLabel.text = PlayerPrefs.GetString("name");
        }
        UpdateGoldShow();
        if (PlayerPrefs.GetInt("music") == 0)
        {
            _audio.enabled = false;
        }
        else
        {
            _audio.enabled = true;
        }
        // Requires MusicManager._instance to exist already; the cached flag lets game sounds
        // follow the preference.
        MusicManager._instance.sound = PlayerPrefs.GetInt("sound");
    }
    public void UpdateGoldShow()
    {
        goldLabel.text = PlayerPrefs.GetInt("gold").ToString();
    }

    void OnSetClick()
    {
        BtnSoundManager(setBtn);
        mark.SetActive(true);
        setFace.SetActive(true);
    }
    void OnStartClick()
    {
        if (startCount == 1)
        {
            return;
        }
        BtnSoundManager(startBtn);
        // Rejects an empty name, any space, more than 10 characters or the message itself, and shows
        // the message in place of the name.
        if (nameLabel.text == string.Empty || nameLabel.text.Contains(" ")||nameLabel.text.Length>10 || nameLabel.text == "请输入正确的名字")
        {
            nameLabel.text = "请输入正确的名字";
            return;
        }
        PlayerPrefs.SetString("name", nameLabel.text);
        SceneManager.LoadSceneAsync("Game");
        startCount = 1;
    }
    void OnShopClick()
    {
        BtnSoundManager(shopBtn);
        shopFace.SetActive(true);
    }

    public static IEnumerator HidePanel(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(false);
    }
    /// <summary>
    /// Enables the button's UIPlaySound only when sound is on; every button passed in must carry
    /// that component.
    /// </summary>
    public static void BtnSoundManager(UIButton btn)
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            btn.GetComponent<UIPlaySound>().enabled = false;
        }
        else
        {
            btn.GetComponent<UIPlaySound>().enabled = true;
        }
    }
}
