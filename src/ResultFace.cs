/*
 * Shows the end-of-match panel. It fills the rank rows from a list of roles in the given order,
 * marks the player's row, picks a win or loss banner and adds the gold reward to saved
 * preferences. Win or Failure sets isWin and plays the matching animation, so one of them must run
 * before UpdateRankShow, whose reward depends on isWin. The panel hides itself at the end of
 * Awake, so Start runs only when the panel is first shown; Start turns on the backdrop and slides
 * the panel in.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ResultFace : MonoBehaviour {

	private GameObject mark;
	private TweenPosition tweenPos;
	private UIButton backBtn;
	private UIButton restartBtn;
	private AudioSource _audio;
	private bool isWin;

	private UISprite highlight;
	private UISprite resultWordSprite;
	private UILabel resultRewardLabel;
	private UILabel killRewardLabel;
	/// <summary>
	/// Filled in Awake from the first five children by index, so the row objects must come first in
	/// the panel's hierarchy.
	/// </summary>
	private Transform[] rankArray = new Transform[5];

	void Awake() {
		mark = transform.parent.Find ("mark").gameObject;
		backBtn = transform.Find ("backBtn").GetComponent <UIButton>();
		restartBtn = transform.Find ("restartBtn").GetComponent <UIButton>();

		backBtn.onClick.Add (new EventDelegate (this, "OnBackClick"));
		restartBtn.onClick.Add (new EventDelegate (this, "OnRestartClick"));
		_audio = GetComponent <AudioSource> ();

		highlight = transform.Find ("highlight").GetComponent <UISprite>();
		resultWordSprite = transform.Find ("resultWordSprite").GetComponent <UISprite>();
		resultRewardLabel = transform.Find ("resultRewardLabel").GetComponent <UILabel>();
		killRewardLabel = transform.Find ("killRewardLabel").GetComponent <UILabel>();
		for (int i = 0; i < rankArray.Length; i++) {
			rankArray[i] = transform.GetChild (i);
		}

		// The panel stays hidden until the match ends, and Start waits until something activates
		// it.
		gameObject.SetActive (false);
	}
	
	void Start () {
		mark.SetActive (true);
		tweenPos = GetComponent <TweenPosition>();
		tweenPos.PlayForward ();
	}

	void OnBackClick() {
		SceneManager.LoadSceneAsync ("Menu");
	}

	void OnRestartClick() {
		SceneManager.LoadSceneAsync ("Game");
	}

	/// <summary>
	/// Roles past the fifth get no row, but the player's reward is still paid. For example, a win
	/// with playerKillCountMost adds 100 + 50 = 150 gold, and a loss without it adds 50.
	/// </summary>
	public void UpdateRankShow(List<Transform> list, bool playerKillCountMost, int soundIndex) {

		MusicManager._instance.SoundManager (_audio, soundIndex);
		for (int i = 0; i < list.Count; i++) {

			RoleFunction rf = list[i].GetComponent <RoleFunction>();
			if (i < rankArray.Length) {
				rankArray[i].GetComponent <Rank>().UpdateShow (rf.nameLabel.text, rf.nameLabel.color, rf.curScore + 100, rf.killCount, 
				                                               rf.deathCount);
			}

			if (rf.isPlayer) {

				if (i < rankArray.Length) {
					highlight.transform.localPosition = new Vector2(0, rankArray[i].localPosition.y);
					highlight.enabled = true;
				}


				int reward = 0;
				int killReward = 0;
				if (isWin) {
					resultWordSprite.spriteName = "文字_胜利";
					reward = 100;
				} else {
					resultWordSprite.spriteName = "文字_失败";
					reward = 50;
				}

				if (playerKillCountMost) {
					killReward = 50;
				} else {
					killReward = 0;
				}

				resultWordSprite.MakePixelPerfect ();
				resultRewardLabel.text = reward.ToString ();
				killRewardLabel.text = killReward.ToString ();

				PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold") + reward + killReward);
			}
		}
	}

	public void Win() {
		isWin = true;
		Transform anim = transform.parent.Find ("resultAnim/win");
		anim.gameObject.SetActive (true);
		foreach (Transform trans in anim) {
			if (trans.GetComponent <TweenScale>()) {
				trans.GetComponent <TweenScale>().PlayForward();
			}
			if (trans.GetComponent <TweenPosition>()) {
				trans.GetComponent <TweenPosition>().PlayForward();
			}
		}
	}

	public void Failure() {
		isWin = false;
		Transform anim = transform.parent.Find ("resultAnim/failure");
		anim.gameObject.SetActive (true);
		anim.Find ("Sprite").GetComponent <TweenScale>().PlayForward();
		anim.Find ("failureSprite").GetComponent <TweenPosition>().PlayForward();
	}
}
