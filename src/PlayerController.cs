using UnityEngine;

/// <summary>
/// The player's role: turns toward the held pointer and walks, fires the tongue and the paw from
/// the buttons under Camera, opens the settings, shows the guide and the countdown to respawn.
/// </summary>
public class PlayerController : MonoBehaviour {

	public UIButton pawBtn;					//攻击按钮
	UIButton tongueBtn;						//舌头按钮
	UIButton setBtn;						//设置按钮
	GameObject setFace;						//设置面板
	GameObject guide;						//新手引导
	UILabel countdownLabel;					//复活倒计时
	RoleFunction rf;						//角色功能脚本
	int countdown;							//复活剩余秒数
	int rebirthTime = 3;					//与RoleFunction的复活时间一致

	void Awake () {
		Transform cam = transform.parent.Find ("Camera");
		pawBtn = cam.Find ("pawBtn").GetComponent<UIButton> ();
		tongueBtn = cam.Find ("tongueBtn").GetComponent<UIButton> ();
		setBtn = cam.Find ("setBtn").GetComponent<UIButton> ();
		pawBtn.onClick.Add (new EventDelegate (this, "OnPawClick"));
		tongueBtn.onClick.Add (new EventDelegate (this, "OnTongueClick"));
		setBtn.onClick.Add (new EventDelegate (this, "OnSetClick"));
		setFace = cam.Find ("setFace").gameObject;
		guide = cam.Find ("guide").gameObject;
		countdownLabel = cam.Find ("countdownLabel").GetComponent<UILabel> ();
		rf = GetComponent<RoleFunction> ();
		// The game's music follows the stored setting, as the menu's does.
		cam.GetComponent<AudioSource> ().enabled = PlayerPrefs.GetInt ("music") == 1;
		Guide ();
	}

	void Update () {
		// Held pointer: turn toward it and walk. A pull toward an obstacle moves the role itself.
		if (Input.GetMouseButton (0) && !rf.tongueParent.catchObstacle) {
			transform.up = Input.mousePosition - UICamera.mainCamera.WorldToScreenPoint (transform.position);
			rf.Move ();
			rf.DetectionArea ();
		} else {
			rf.isWalk = false;
		}
	}

	void OnTongueClick () {
		Menu.BtnSoundManager (tongueBtn);
		if (!rf.tongueCooling) {
			rf._tongueParent.gameObject.SetActive (true);
		}
	}

	void OnPawClick () {
		Menu.BtnSoundManager (pawBtn);
		if (!rf.weaponCooling) {
			rf.paw.SetActive (true);
		}
	}

	void OnSetClick () {
		Menu.BtnSoundManager (setBtn);
		setFace.SetActive (true);
	}

	/// <summary>
	/// Shows the guide while "guide" is 1.
	/// </summary>
	public void Guide () {
		guide.SetActive (PlayerPrefs.GetInt ("guide") == 1);
	}

	/// <summary>
	/// Counts down the seconds to respawn. The player is hidden meanwhile, and Invoke still fires.
	/// </summary>
	public void RebirthTime () {
		countdown = rebirthTime;
		countdownLabel.text = countdown.ToString ();
		countdownLabel.gameObject.SetActive (true);
		Invoke ("CountDown", 1);
	}

	void CountDown () {
		countdown--;
		countdownLabel.text = countdown.ToString ();
		if (countdown > 0) {
			Invoke ("CountDown", 1);
		} else {
			countdownLabel.gameObject.SetActive (false);
		}
	}
}
