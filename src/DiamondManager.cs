using UnityEngine;

/// <summary>
/// Keeps diamonds lying about the field and makes the gems that a hit knocks out of a role.
/// </summary>
public class DiamondManager : MonoBehaviour {

	GameObject diamond;					//钻石预设
	int count = 30;						//场上钻石数
	int fieldX = 900;					//场地范围
	int fieldY = 1000;

	void Awake () {
		diamond = Resources.Load ("Prefab/diamond", typeof(GameObject)) as GameObject;
	}

	void Update () {
		// Tops the field up by one diamond a frame.
		if (transform.childCount < count) {
			Create (1, new Vector2(Random.Range (-fieldX, fieldX), Random.Range (-fieldY, fieldY)), 0, null);
		}
	}

	/// <summary>
	/// The score taken by a hit flies as a gem to the attacker. A dying victim also drops what score
	/// it has left, as a diamond lying where it died.
	/// </summary>
	public void InsDiamond(int score, Vector3 position, int depth, Transform attacker, Transform victim, bool isDeath) {
		if (score > 0) {
			Create (score, position, depth, attacker);
		}
		int rest = victim.GetComponent<RoleFunction> ().curScore;
		if (isDeath && rest > 0) {
			Create (rest, position, depth, null);
		}
	}

	void Create(int score, Vector3 position, int depth, Transform target) {
		GameObject go = Instantiate (diamond, transform);
		go.transform.localPosition = position;
		go.GetComponent<UIWidget> ().depth = depth;
		Diamond d = go.GetComponent<Diamond> ();
		d.score = score;
		d.target = target;
	}
}
