/*
 * Keeps one persistent sound player: the first instance loads seven clips from Resources, caches
 * the sound preference and survives scene loads, while any later copy destroys its whole
 * GameObject.
 */
using UnityEngine;
public class MusicManager : MonoBehaviour {
    public static MusicManager _instance;
    private AudioClip[] clips;
    public int sound;
    private void Awake()
    {
        if (_instance == null)
        {
            clips = new AudioClip[7];
            _instance = this;
            clips[0] = Resources.Load("Music/吐舌头音效",typeof(AudioClip)) as AudioClip;
            clips[1] = Resources.Load("Music/攻击音效", typeof(AudioClip)) as AudioClip;
            clips[2] = Resources.Load("Music/击中音效", typeof(AudioClip)) as AudioClip;
            clips[3] = Resources.Load("Music/死亡音效", typeof(AudioClip)) as AudioClip;
            clips[4] = Resources.Load("Music/吃钻石音效", typeof(AudioClip)) as AudioClip;
            clips[5] = Resources.Load("Music/胜利音效", typeof(AudioClip)) as AudioClip;
            clips[6] = Resources.Load("Music/失败音效", typeof(AudioClip)) as AudioClip;
            sound = PlayerPrefs.GetInt("sound");
            DontDestroyOnLoad(gameObject);  //进入下一个场景不清掉
        }
        else
        {
            // This keeps _instance pointing at the first copy across scenes.
            Destroy(gameObject);
        }

    }

    /// <summary>
    /// Plays clip 0 to 6 once on the given source; nothing plays while sound is 0, a value Menu and
    /// the settings panel keep in step with the preference.
    /// </summary>
    public void SoundManager(AudioSource _audio, int clipIndex)
    {
        if (sound == 0)
        {
            return;
        }
        _audio.PlayOneShot(clips[clipIndex]);
    }
}
