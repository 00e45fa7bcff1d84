/*
 * Keeps the HUD scores for a two-team match and ends the match when either team's kill total
 * reaches targetKill. Start caches the labels, the crown and the result panel from fixed child
 * paths, then fills allRole with teamA followed by teamB from the GameManager on the grandparent.
 * Each team kill call increments that team's label, re-sorts allRole so the top killer comes
 * first, and moves the crown onto that role's name. On reaching the target it pauses the music,
 * freezes every role and hands the sorted list to ResultFace: Win for team A, Failure for team B.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreFace : MonoBehaviour {

	UILabel teamALabel;					//A队积分
	UILabel teamBLabel;					//B队积分
	UILabel killMostLabel;				//击杀最多玩家的名字
	UILabel scoreLabel;					//分数
	UILabel killLabel;					//击杀数
	GameObject _resultFace;
	ResultFace resultFace;
	GameManager gameManager;
	Transform crown;
	TweenScale crownTweenScale;
	Transform lastRole;
	
	/// <summary>
	/// The match ends as soon as either team label reaches this value; the check uses &gt;=.
	/// </summary>
	private int targetKill = 40;
	
	public List<Transform> allRole = new List<Transform> ();            //所有角色

	void Start () {
		
		crown = transform.parent.Find("crown");
		crownTweenScale = crown.GetComponent<TweenScale>();
		
		teamALabel = transform.Find("teamALabel").GetComponent<UILabel>();
		teamBLabel = transform.Find("teamBLabel").GetComponent<UILabel>();
		killMostLabel = transform.Find("killMostLabel").GetComponent<UILabel>();
		
		scoreLabel = transform.Find("playerInfo/scoreLabel").GetComponent<UILabel>();
		killLabel = transform.Find("playerInfo/killLabel").GetComponent<UILabel>();

		_resultFace = transform.parent.Find("resultFace").gameObject;
		resultFace = _resultFace.GetComponent<ResultFace>();
		gameManager = transform.parent.parent.GetComponent<GameManager>();
		// Team A is added first, so before any sort allRole[0] is the first teamA role.
		for(int i=0;i<gameManager.teamA.Length;i++)
        {
			allRole.Add(gameManager.teamA[i]);
		}
		for(int i=0;i<gameManager.teamB.Length;i++)
		{
			allRole.Add(gameManager.teamB[i]);
		}
	}

	/// <summary>
	/// 更新分数
	/// </summary>
	/// <param name="score"></param>
	public void UpdateScore( int score ){

		scoreLabel.text = score.ToString();

	}

    /// <summary>
    /// 更新击杀数量
    /// </summary>
    /// <param name="kill"></param>
    public void UpdateKill(int kill)
    {
		killLabel.text = kill.ToString();
	}
    
    /// <summary>
    /// A队击杀数加1
    /// </summary>
    public void UpdateTeamAKill(){

		// The label text is the only store of the team score, so it must hold an integer or
		// int.Parse throws; "39" becomes 40, which meets targetKill.
		int temp = int.Parse( teamALabel.text );
		teamALabel.text = ( ++temp ).ToString();

		UpdateKillMost();

		if( temp >= targetKill )
        {//游戏结束
			
			transform.parent.GetComponent<AudioSource>().Pause();
			StopAllRole();
			_resultFace.SetActive(true);
			resultFace.Win();
			// UpdateKillMost has just sorted allRole by kill count, so the ranking passed in is by
			// kills and allRole[0] is the top killer.
			resultFace.UpdateRankShow(allRole, allRole[0].GetComponent<RoleFunction>().isPlayer, 5);
		}
	}
	
	/// <summary>
	/// B队击杀数加1
	/// </summary>
	public void UpdateTeamBKill(){
		
		int temp = int.Parse( teamBLabel.text );
		teamBLabel.text = ( ++temp ).ToString();

		UpdateKillMost();

		if( temp >= targetKill ){//游戏结束

			transform.parent.GetComponent<AudioSource>().Pause();
			StopAllRole();		
			_resultFace.SetActive( true );
			resultFace.Failure();
			resultFace.UpdateRankShow(allRole, allRole[0].GetComponent<RoleFunction>().isPlayer, 6);
		}
	}

	//更新击杀最多
	void UpdateKillMost(){

		// Bubble sort by killCount, highest first. Roles swap only on a strictly lower count, so
		// tied roles keep their order and a tie never takes the lead.
		for (int i = 0; i < allRole.Count - 1; i++) {
			for (int j = 0; j < allRole.Count - i - 1; j++) {
				if( allRole[j].GetComponent<RoleFunction>().killCount < allRole[j+1].GetComponent<RoleFunction>().killCount ){
					Transform temp = allRole[j];
					allRole[j] = allRole[j+1];
					allRole[j+1] = temp;
				}
			}
		}
		
		killMostLabel.text = allRole [0].GetComponent<RoleFunction> ().nameLabel.text;
		killMostLabel.color = allRole [0].GetComponent<RoleFunction> ().nameLabel.color;
		
		// The crown is moved and its tween restarted only when the leader changes, not on every
		// kill.
		if (lastRole != allRole [0]) {
			lastRole = allRole [0];
			
			crown.localScale = Vector2.zero;
			crown.parent = allRole [0].GetComponent<RoleFunction> ().nameLabel.transform;
			
			// Shorter names push the crown right. For "Bob", nameLength is 2 and x = -160 + 25 * 3
			// = -85; names of six or more characters stay at -160.
			int nameLength = allRole [0].GetComponent<RoleFunction> ().nameLabel.text.Length - 1;
			if( nameLength >= 5 )
			{
				crown.localPosition = new Vector2 (-160, 10);
			}
			else
			{
				crown.localPosition = new Vector2 (-160 + 25 * ( 5 - nameLength ), 10);
			}
			
			crownTweenScale.ResetToBeginning ();
			crownTweenScale.PlayForward ();
		}
	}
	
	//停止所有角色
	void StopAllRole(){
		
		transform.parent.GetComponent<CameraFollow>().enabled = false;

		for (int i = 0; i < allRole.Count; i++) {
			allRole[i].GetComponent<RoleFunction>().enabled = false;
			// A role with no AI component is frozen through its PlayerController instead.
			if( allRole[i].GetComponent<AI>() ){
				allRole[i].GetComponent<AI>().enabled = false;
			}
            else
            {
				allRole[i].GetComponent<PlayerController>().enabled = false;
			}
		}
	}
}
