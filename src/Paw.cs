using UnityEngine;

/// <summary>
/// The paw in front of a role: shown for one swing, it hits the first enemy role that it touches
/// and knocks it away from the attacker.
/// </summary>
public class Paw : MonoBehaviour {

	RoleFunction rf;				//角色功能脚本
	float swingTime = 0.1f;			//爪子出现的时间

	void Awake () {
		rf = transform.parent.GetComponent<RoleFunction> ();
	}

	void OnEnable () {
		rf.weaponCooling = true;
		Invoke ("Hide", swingTime);
	}

	void OnTriggerEnter2D( Collider2D other ){

		if (!other.CompareTag ("TeamA") && !other.CompareTag ("TeamB")) {
			return;
		}
		RoleFunction _rf = other.GetComponent<RoleFunction> ();
		if (_rf.team == rf.team) {
			return;
		}
		_rf.Damage (rf.attackValue, rf);
		_rf.BeatBack (rf.transform, (other.transform.localPosition - rf.transform.localPosition).normalized);
		Hide ();
	}

	void Hide () {
		gameObject.SetActive (false);
	}
}
