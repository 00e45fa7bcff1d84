using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sets up a match: the level table, two teams of five spawned from the role prefabs with the
/// player first in team A, each team's home obstacles and the names of the computer roles.
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// Level 0's BodyScale is TongueParent's bodyScaleInit. The last UpScore is never reached, so
	/// the last level is not entered again.
	/// </summary>
	public Parameter[] parameterArray = new Parameter[] {
		new Parameter (1, 40, 20, 10, 0.425f),
		new Parameter (2, 50, 22, 25, 0.475f),
		new Parameter (3, 60, 24, 45, 0.525f),
		new Parameter (4, 70, 26, 70, 0.575f),
		new Parameter (5, 80, 28, int.MaxValue, 0.625f)
	};

	public Transform[] teamA = new Transform[5];		//A队，玩家在第一个
	public Transform[] teamB = new Transform[5];		//B队
	public Transform[] obstacleA;						//A队的障碍物
	public Transform[] obstacleB;						//B队的障碍物

	private List<string> names = new List<string> { "小青蛙", "大眼怪", "阿呆", "跳跳", "泡泡", "绿豆", "小蜥蜴", "长舌王", "呱呱", "胖胖", "闪电", "糖豆" };

	void Awake () {
		for (int i = 0; i < teamA.Length; i++) {
			teamA[i] = Spawn (i == 0 ? PlayerPrefs.GetString ("useRole") : "role_" + Random.Range (0, 5), RoleFunction.Team.A, i == 0);
			teamB[i] = Spawn ("role_" + Random.Range (0, 5), RoleFunction.Team.B, false);
		}
	}

	Transform Spawn(string prefab, RoleFunction.Team team, bool isPlayer) {
		GameObject role = Instantiate (Resources.Load ("Prefab/role/" + prefab, typeof(GameObject)) as GameObject, transform);
		role.tag = "Team" + team;
		role.GetComponent <RoleFunction>().team = team;
		if (isPlayer) {
			role.name = "player";
			role.AddComponent <PlayerController>();
		} else {
			role.AddComponent <AI>().otherTeam = team == RoleFunction.Team.A ? teamB : teamA;
		}
		// Placed as RoleFunction.Rebirth places a role: on its own side at a random height.
		role.transform.localPosition = new Vector2(team == RoleFunction.Team.A ? -650 : 650, Random.Range (-900, 900));
		return role.transform;
	}

	/// <summary>
	/// A name for a computer role; each is given once in a match.
	/// </summary>
	public string GetName() {
		int index = Random.Range (0, names.Count);
		string name = names[index];
		names.RemoveAt (index);
		return name;
	}
}
