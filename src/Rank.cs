using UnityEngine;

/// <summary>
/// One row of the result's ranking: name in its colour, score, kills and deaths.
/// </summary>
public class Rank : MonoBehaviour {

	public void UpdateShow(string name, Color color, int score, int killCount, int deathCount) {
		UILabel nameLabel = transform.Find ("nameLabel").GetComponent <UILabel>();
		nameLabel.text = name;
		nameLabel.color = color;
		transform.Find ("scoreLabel").GetComponent <UILabel>().text = score.ToString ();
		transform.Find ("killLabel").GetComponent <UILabel>().text = killCount.ToString ();
		transform.Find ("deathLabel").GetComponent <UILabel>().text = deathCount.ToString ();
	}
}
