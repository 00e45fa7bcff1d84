using UnityEngine;

/// <summary>
/// A computer role: wanders, attacks an enemy that comes into its half, goes for diamonds and, in
/// the enemy half, goes home by tongue to one of its own obstacles. View sets its target and
/// direction; RoleFunction.DetectionArea sends it home.
/// </summary>
public class AI : MonoBehaviour {

	public enum State {
		Idle,
		Attack,
		Eating,
		GoHome
	}

	public State state;
	public Transform target;				//目标
	public Vector3 targetDir;				//移动方向
	public Transform[] otherTeam;			//敌方队伍

	RoleFunction rf;						//角色功能脚本
	float wanderTimer;						//闲逛换方向计时
	float wanderTime = 2f;					//闲逛换方向间隔
	float tongueRange = 300;				//舌头够得着的距离
	float pawRange = 110;					//爪子够得着的距离
	float sightRange = 500;					//看得见敌人的距离
	int fieldX = 950;						//场地范围
	int fieldY = 1050;

	void Start () {
		rf = GetComponent<RoleFunction> ();
		targetDir = transform.up;
	}

	/// <summary>
	/// Back to wandering, with no target.
	/// </summary>
	public void Init () {
		state = State.Idle;
		target = null;
	}

	/// <summary>
	/// Heads for the nearest of its own obstacles, to reach it by tongue.
	/// </summary>
	public void GoHome (Transform[] obstacles) {
		if (state == State.GoHome) {
			return;
		}
		state = State.GoHome;
		target = obstacles[0];
		foreach (Transform obstacle in obstacles) {
			if (Vector2.Distance (obstacle.localPosition, transform.localPosition) < Vector2.Distance (target.localPosition, transform.localPosition)) {
				target = obstacle;
			}
		}
	}

	/// <summary>
	/// Attacks an enemy in sight that has come into this half, while this role is in its own.
	/// </summary>
	void FindEnemy () {
		foreach (Transform enemy in otherTeam) {
			if (!rf.anotherArea && enemy.gameObject.activeSelf && enemy.GetComponent<RoleFunction> ().anotherArea
			    && Vector2.Distance (enemy.localPosition, transform.localPosition) < sightRange) {
				target = enemy;
				state = State.Attack;
				return;
			}
		}
	}

	void Update () {
		// It stands while its tongue is out, so the tongue comes back along the line it went out.
		if (rf._tongueParent.gameObject.activeSelf) {
			rf.isWalk = false;
			return;
		}
		if (state == State.Idle || state == State.Eating) {
			FindEnemy ();
		}
		Vector3 toTarget = target ? target.localPosition - transform.localPosition : Vector3.zero;
		switch (state) {
		case State.Idle:
			wanderTimer += Time.deltaTime;
			if (wanderTimer > wanderTime) {
				wanderTimer = 0;
				targetDir = Quaternion.Euler (0, 0, Random.Range (-90, 90)) * transform.up;
			}
			// Off the field it turns back toward its own side.
			if (Mathf.Abs (transform.localPosition.x) > fieldX || Mathf.Abs (transform.localPosition.y) > fieldY) {
				targetDir = new Vector3(rf.team == RoleFunction.Team.A ? -650 : 650, 0) - transform.localPosition;
			}
			break;
		case State.Eating:
			// Someone else ate it first.
			if (!target) {
				Init ();
				break;
			}
			targetDir = toTarget;
			break;
		case State.Attack:
			// The enemy died or left this half, or this role crossed into the enemy's.
			if (!target.gameObject.activeSelf || !target.GetComponent<RoleFunction> ().anotherArea || rf.anotherArea) {
				Init ();
				break;
			}
			targetDir = toTarget;
			if (toTarget.magnitude < pawRange) {
				if (!rf.weaponCooling) {
					rf.paw.SetActive (true);
				}
			} else if (toTarget.magnitude < tongueRange && !rf.tongueCooling) {
				rf._tongueParent.gameObject.SetActive (true);
			}
			break;
		case State.GoHome:
			targetDir = toTarget;
			if (!rf.tongueCooling) {
				rf._tongueParent.gameObject.SetActive (true);
			}
			break;
		}
		transform.up = targetDir;
		rf.Move ();
		rf.DetectionArea ();
	}
}
