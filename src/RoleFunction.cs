/*
 * Runs one role's life in a match: level stats from gameManager.parameterArray, score, cooldowns,
 * tongue catches, knockback, death and respawn, for both the player and AI roles. Eat raises score
 * and level. Damage lowers score and hp, and at zero hp it credits the attacker and schedules
 * Death, which schedules Rebirth, which calls Init to reset to level 0 and score 0. While the role
 * is caught, Update pins it to the catching tongue until that tongue's parent goes inactive.
 */
using UnityEngine;

public class RoleFunction : MonoBehaviour {

	public enum Team {
		A,
		B
	}

	public Team team;
	public bool isCaught;
	public bool isDeath;
	public TongueParent tongueParent;
	public Transform _tongueParent;
	public CircleCollider2D col;
	public UIWidget widget;
	public bool tongueCooling;
	public float tongueCoolingTimer;
	public bool weaponCooling;
	public float weapCoolingTimer;
	public GameObject paw;
	public bool anotherArea;

	private GameObject attackEffect;
	private UISpriteAnimation attackAnim;
	private GameObject boomEffect;
	private GameManager gameManager;
	/// <summary>
	/// The current row of gameManager.parameterArray; ChangeParameterIndex keeps lv, hp and the
	/// other stats in step with it.
	/// </summary>
	private int parameterIndex;
	public int hp;
	public int attackValue;
	public int lv;
	public int upScore;
	public int curScore;
	public float bodyScale;
	public int killCount;
	public int deathCount;
	private float speed = 0.5f;
	public float tongueCoolingTime = 2f;
	public float weapCoolingTime = 0.3f;
	private ScoreFace scoreFace;
	private DiamondManager diamondManager;
	private AI ai;
	public bool isPlayer;
	private string roleName;
	private Transform _nameLabel;
	public UILabel nameLabel;
	private Vector3 nameLabelOffset;
	public AudioSource _audio;
	private AudioSource boomAudio;
	/// <summary>
	/// The share of the score lost when a hit takes all remaining hp; smaller hits lose a
	/// proportionally smaller share.
	/// </summary>
	private float decayRate = 0.5f;
	public TriggerView triggerView;
	public bool isWalk;
	private Transform catchMeTongue;
	/// <summary>
	/// Knockback distance in local units. backSpeed is the most the role moves toward that point
	/// per frame, and backTime is how long the knockback lasts.
	/// </summary>
	private int backDis = 100;
	public bool stopMove;
	private float stopMoveTime = 0.5f;
	public bool isBeatBack;
	private Vector3 beatBackPoint;
	private float backTimer;
	private float backTime = 0.3f;
	private int backSpeed = 15;

	void Start () {
		gameManager = transform.parent.GetComponent <GameManager>();
		triggerView = transform.Find ("triggerView").GetComponent <TriggerView>();
		scoreFace = transform.parent.Find ("Camera/scoreFace").GetComponent <ScoreFace>();
		_tongueParent = transform.Find ("tongueParent");
		tongueParent = _tongueParent.GetComponent <TongueParent>();
		col = GetComponent <CircleCollider2D>();
		widget = GetComponent <UIWidget>();
		paw = transform.Find ("paw").gameObject;
		attackEffect = transform.Find ("attackEffect").gameObject;
		attackAnim = attackEffect.GetComponent <UISpriteAnimation>();
		attackEffect.transform.parent = transform.parent;
		boomEffect = transform.Find ("boomEffect").gameObject;
		diamondManager = transform.parent.Find ("DiamondManager").GetComponent <DiamondManager>();

		_nameLabel = transform.Find ("nameLabel");
		nameLabel = _nameLabel.GetComponent <UILabel>();
		_audio = GetComponent <AudioSource>();
		boomAudio = boomEffect.GetComponent <AudioSource>();
		// Any object not named "player" is treated as AI and needs an AI component, which
		// DetectionArea and Rebirth use.
		if (transform.name != "player") {
			ai = GetComponent <AI>();
			roleName = gameManager.GetName();
			if (team == Team.A) {
				nameLabel.color = new Color(0f, 0.65f, 0.13f, 1);
			} else {
				nameLabel.color = new Color(0.9f, 0.13f, 0.13f, 1);
			}
		} else {
			isPlayer = true;
			roleName = PlayerPrefs.GetString ("name");
			nameLabel.color = Color.black;
			_audio.volume = 1;
		}
		nameLabel.text = roleName;
		_nameLabel.parent = transform.parent;
		// The offset is taken after reparenting, so the label and the role share a parent and
		// Update can reapply the offset each frame without the label scaling or turning with the
		// role.
		nameLabelOffset = _nameLabel.localPosition - transform.localPosition;
		
		Init ();
	}
	
	void Init() {

		isBeatBack = false;

		isDeath = false;
		isCaught = false;
		anotherArea = false;
		// A tongue still out before death is reset and hidden, so the respawned role starts
		// without a catch.
		if (_tongueParent.gameObject.activeSelf) {
			if (tongueParent.catchTarget || tongueParent.catchObstacle) {
				tongueParent.Init ();
			}
			_tongueParent.gameObject.SetActive (false);
		}
		boomEffect.SetActive (false);
		boomEffect.transform.parent = transform;
		boomEffect.transform.localScale = new Vector3 (1, 1, 1);
		if (team == Team.A) {
			transform.up = Vector2.right;
		} else {
			transform.up = Vector2.left;
		}
		parameterIndex = 0;
		curScore = 0;
		col.enabled = true;
		ChangeParameterIndex (parameterIndex);
		if (isPlayer) {
			scoreFace.transform.parent.Find ("pawBtn").gameObject.SetActive (true);
			scoreFace.UpdateScore (0);
		}
	}

	void Update() {
		_nameLabel.localPosition = transform.localPosition + nameLabelOffset;

		//舌头冷却
		if (tongueCooling) {
			tongueCoolingTimer += Time.deltaTime;
			if (tongueCoolingTimer >= tongueCoolingTime) {
				tongueCooling = false;
				tongueCoolingTimer = 0;
			}
		} 

		//武器冷却
		if (weaponCooling) {
			weapCoolingTimer += Time.deltaTime;
			if (weapCoolingTimer >= weapCoolingTime) {
				weaponCooling = false;
				weapCoolingTimer = 0;
			}
		} 


		if (isCaught) {
			if (catchMeTongue.parent.gameObject.activeSelf) {
				transform.position = catchMeTongue.transform.position;
			} else {
				triggerView.CloseTriggerView ();
				CaughtEnd ();
			}
			return;
		}
		if (isBeatBack) {
			UpdateBeatBack();
		}
	}

	public void Move() {

		if (isCaught || isBeatBack || stopMove) {
			return;
		}

		isWalk = true;
		// Translate works in local space, so the role walks along its own up axis, which Init
		// points right for team A and left for team B.
		transform.Translate (Vector2.up * Time.deltaTime * speed);
	}

	public void Caught(Transform tongue) {
		isWalk = false;
		col.enabled = false;
		catchMeTongue = tongue;
		isCaught = true;
		// The catching role is found through the tongue's Tongue component. If this role's own
		// tongue is out, it is told to retract.
		triggerView.Caught (tongue.GetComponent <Tongue>().rf.transform);
		if (_tongueParent.gameObject.activeSelf) {
			tongueParent.isBack = true;
		}
		
	}

	public void CaughtEnd() {
		isCaught = false;
		col.enabled = true;
		stopMove = true;
		DetectionArea ();
		Invoke ("StopMoveEnd", stopMoveTime);
	}

	private void StopMoveEnd() {
		stopMove = false;
	}

	/// <summary>
	/// Team A's home side is x &lt;= 0 and team B's is x &gt;= 0 in local coordinates. Crossing
	/// sends an AI role back toward its team's obstacle, and coming back resets an AI that was
	/// heading home.
	/// </summary>
	public void DetectionArea() {

		if (team == Team.A) {
			//在敌方区域
			if (transform.localPosition.x > 0) {
				anotherArea = true;
				if (!isPlayer) {
					ai.GoHome (gameManager.obstacleA);
				} else {
					//关闭攻击按钮
					GetComponent <PlayerController>().pawBtn.gameObject.SetActive (false);
				}
			} else {
				anotherArea = false;
				if ((ai != null) && (ai.state == AI.State.GoHome)) {
					ai.Init();
				}
				if (isPlayer) {
					//开启攻击按钮
					GetComponent <PlayerController>().pawBtn.gameObject.SetActive (true);
				}
			}
		} else {
			if (transform.localPosition.x < 0) {
				anotherArea = true;
				if (!isPlayer) {
					ai.GoHome (gameManager.obstacleB);
				} 
			} else {
				anotherArea = false;
				if ((ai != null) && (ai.state == AI.State.GoHome)) {
					ai.Init();
				}
			}
		}
	}

	public void Damage(int value, RoleFunction rf) {

		if (hp <= 0) {
			return;
		}

		MusicManager._instance.SoundManager (_audio, 2);

		// For example, a hit of 30 on hp 60 with curScore 200 gives hpRate 0.5 and a loss of
		// ceil(0.5 * 200 * 0.5) = 50, leaving 150. A hit of 80 clamps hpRate to 1 and costs 100.
		float hpRate = (float)value / hp;
		if (hpRate > 1) {
			hpRate = 1;
		}
		int score = Mathf.CeilToInt (hpRate * curScore * decayRate);
		curScore -= score;
		if (curScore < 0) {
			curScore = 0;
		}
		hp -= value;
		if (hp <= 0) {
			// The score taken by this hit is passed to DiamondManager with the attacker's
			// transform, with true as the last argument here and false on the non-lethal path.
			diamondManager.InsDiamond (score, transform.localPosition, widget.depth + 1, rf.transform, transform, true);
			rf.killCount++;
			
			// Death runs 0.2 s later, and the hp check at the top ignores any further hits in
			// between.
			Invoke ("Death", 0.2f);
			if (rf.isPlayer) {
				scoreFace.UpdateKill (rf.killCount);
			}
			
			if (team == Team.A) {
				scoreFace.UpdateTeamBKill ();
			} else {
				scoreFace.UpdateTeamAKill ();
			}
		} else {
			
			if (isPlayer) {
				scoreFace.UpdateScore (curScore);
			}
			diamondManager.InsDiamond (score, transform.localPosition, widget.depth + 1, rf.transform, transform, false);
			
			// The role drops one level when its score falls below the previous row's UpScore. The
			// compound assignment updates the field before the call, and at most one level is lost
			// per hit.
			if (parameterIndex > 0 && curScore < gameManager.parameterArray [parameterIndex - 1].UpScore) {
				ChangeParameterIndex (parameterIndex -= 1);
			}
		}
	}

	public void BeatBack(Transform other, Vector3 dir) {
		if (isBeatBack) {
			return;
		}
		attackEffect.transform.localPosition = transform.localPosition + dir * bodyScale * widget.width;
		attackEffect.SetActive (true);
		attackAnim.ResetToBeginning();
		attackAnim.Play();
		MusicManager._instance.SoundManager (_audio, 1);
		isBeatBack = true;
		beatBackPoint = transform.localPosition + dir * backDis;
	}

	private void UpdateBeatBack() {
		transform.localPosition = Vector2.MoveTowards (transform.localPosition, beatBackPoint, backSpeed);
		backTimer += Time.deltaTime;
		// Knockback ends on time, not on arrival, so the role stops at the target or wherever it
		// has reached when backTime runs out.
		if (backTimer >= backTime) {
			backTimer = 0;
			isBeatBack = false;
		}
	}

	void Death() {

		if (tongueParent.catchTarget != null) {
			tongueParent.catchTarget.GetComponent <RoleFunction>().CaughtEnd();
			tongueParent.Init();
		}

		isWalk = false;
		isDeath = true;
		deathCount++;
		gameObject.SetActive (false);
		nameLabel.gameObject.SetActive (false);
		// The boom effect is moved out from under the role so it can show while the role is
		// inactive; Init moves it back.
		boomEffect.transform.parent = transform.parent;
		boomEffect.transform.localScale = new Vector3(0.9f, 0.9f, 1);
		boomEffect.SetActive (true);
		MusicManager._instance.SoundManager (boomAudio, 3);
		if (isPlayer && GetComponent <PlayerController>().enabled) {
			GetComponent <PlayerController>().RebirthTime();
		}
		Invoke ("Rebirth", 3);
	}

	void Rebirth() {
		Init ();
		if (team == Team.A) {
			// The role respawns on its own team's side at x = -650 or 650, with a random integer y
			// from -900 up to 899.
			transform.localPosition = new Vector2(-650, Random.Range (-900, 900));
		} else {
			transform.localPosition = new Vector2(650, Random.Range (-900, 900));
		}
		if (ai != null) {
			ai.state = AI.State.Idle;	
		}
		gameObject.SetActive (true);
		_nameLabel.localPosition = transform.localPosition + nameLabelOffset;
		nameLabel.gameObject.SetActive (true);
	}

	public void Eat(int score) {
		curScore += score;
		if (curScore >= upScore) {
			// Each call raises at most one level, even if the score passes several thresholds.
			ChangeParameterIndex(parameterIndex += 1);
		}

		if (isPlayer) {
			scoreFace.UpdateScore (curScore);
		}

	}

	void ChangeParameterIndex(int parameterIndex) {

		// The index and its field are clamped to the last entry, so the highest level keeps its stats.
		if (parameterIndex >= gameManager.parameterArray.Length - 1) {
			// The parameter hides the field of the same name. The field changes here only when the
			// index is clamped; otherwise the caller's += or -= has already set it.
			parameterIndex = this.parameterIndex = gameManager.parameterArray.Length - 1;
		} 
		lv = gameManager.parameterArray [parameterIndex].Lv;
		hp = gameManager.parameterArray [parameterIndex].Hp;
		attackValue = gameManager.parameterArray [parameterIndex].AttackValue;
		upScore = gameManager.parameterArray [parameterIndex].UpScore;
		bodyScale = gameManager.parameterArray [parameterIndex].BodyScale;

		iTween.ScaleTo (gameObject, new Vector3(bodyScale, bodyScale, 1), 0.2f);
	}
}
