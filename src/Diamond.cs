using UnityEngine;

/// <summary>
/// A diamond: one lying on the field is eaten by the first role that touches it; a gem knocked
/// out of a role flies to its attacker and only that role eats it.
/// </summary>
public class Diamond : MonoBehaviour {

	public int score;				//吃到的分数
	public Transform target;		//飞向的攻击者，场上的钻石为null
	float speed = 2f;				//飞行速度

	void Update () {
		if (target) {
			transform.position = Vector2.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
		}
	}

	void OnTriggerEnter2D( Collider2D other ){

		RoleFunction rf = other.GetComponent<RoleFunction> ();
		if (rf && (target == null || other.transform == target)) {
			Eat (rf);
		}
	}

	void Eat(RoleFunction rf) {
		MusicManager._instance.SoundManager (rf._audio, 4);
		rf.Eat (score);
		Destroy (gameObject);
	}
}
