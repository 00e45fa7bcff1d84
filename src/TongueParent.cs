/*
 * Drives a role's tongue as a chain of child segments, with index 0 as the tip and the last child
 * at the base. While extending, the tip moves forward and each later segment is detached to the UI
 * root and kept followGap behind the one before. When the base would have to detach, or a Tongue
 * sets isBack, the chain slides back and reattaches. If a Tongue sets catchObstacle, the owner is
 * pulled toward the tip instead. Init resets the chain, and the object stays inactive until
 * enabled again.
 */
using UnityEngine;
using System.Collections.Generic;

public class TongueParent : MonoBehaviour {

	RoleFunction rf;						//角色功能脚本
	Transform parent;						//父角色

	List<Transform> tongueList = new List<Transform> ();			//舌头列表

	public Transform root;
	float backSpeed;
	int width; 
	//判断舌头是否准备返回
	public bool isBack;
    //判断舌头是否碰到障碍物
    public Transform catchObstacle;
	public Transform catchTarget;

	float followGap;										//身体节点之间的距离

	float moveSpeed = 1.65f;							//舌头移动速度
	float minGap = 0.01f;								//舌头返回时与再生节点的最小距离	
	float overlap = 0.6f;								//重叠部分
	float bodyScaleInit = 0.425f;			

	void Awake () {

		// Retraction and the obstacle pull run at twice the extension speed, 3.3 units per second.
		backSpeed = moveSpeed * 2;
		root = FindObjectOfType<UIRoot> ().transform;
		width = transform.GetChild (0).GetComponent<UIWidget> ().width;	

		parent = transform.parent;
		rf = parent.GetComponent<RoleFunction> ();
	
		// Child order defines the chain, so sibling order in the hierarchy matters.
		foreach (Transform child in transform) {
			tongueList.Add(child);
		}

		// Starts hidden; enabling the object fires the tongue through OnEnable.
		this.gameObject.SetActive (false);
	}

	void OnEnable() {

		if (rf == null) {
			return;
		}
		MusicManager._instance.SoundManager (rf._audio, 0);
		// Spacing compared against screen distances: a segment width of 100 gives 100 * 0.6 *
		// 0.425 = 25.5.
		followGap = width * overlap * bodyScaleInit;
		rf.tongueCooling = true;
	}

	void Update () {

		if (isBack) {

			// Walks from the base toward the tip so each segment chases the one behind it; the
			// base segment itself is never moved here.
			for (int i = tongueList.Count-2; i >= 0 ; i--) {
				
				if (tongueList [i].parent != transform) {
					tongueList[i].position = Vector2.MoveTowards( tongueList[i].position, tongueList[i+1].position, backSpeed *Time.deltaTime );
					// A segment counts as home once it is within minGap of the base; it is then
					// reattached and no longer moved.
					if( Vector2.Distance(tongueList[i].position, tongueList[tongueList.Count-1].position) < minGap){
						tongueList[i].parent = transform;
						tongueList[i].localPosition = Vector2.zero;
					}
				}
			}

			// The tip reaching the base ends the retraction, so the tongue is reset and hidden.
			if( Vector2.Distance(tongueList[0].position, tongueList[tongueList.Count-1].position) < minGap){
				Init();
				this.gameObject.SetActive(false);
			}

		} else {
	
			if( catchObstacle != null ){
				for (int i = 1; i <tongueList.Count-1 ; i++) {
					tongueList[i].position = Vector2.MoveTowards( tongueList[i].position, tongueList[i-1].position, backSpeed * Time.deltaTime );
				}
				parent.position = Vector2.MoveTowards(parent.position, tongueList[0].position, backSpeed * Time.deltaTime);
			}else{
				
				for (int i = 0; i < tongueList.Count; i++) {
					if( i != 0 ){
						// Distances are measured in screen space, in the same units as followGap.
						if( Vector2.Distance( UICamera.mainCamera.WorldToScreenPoint( tongueList[i].position ), UICamera.mainCamera.WorldToScreenPoint( tongueList[i-1].position ) ) > followGap ){
							
							// The base needing to detach means the tongue is at full length, so it
							// starts retracting.
							if( i == tongueList.Count-1 ){
								isBack = true;
								break;
							}

							if( tongueList[i].parent != root ){
								tongueList[i].parent = root;
							    if( i == 1 ){
									tongueList[i].localScale *= 1.1f;
								}
							}

							// Places segment i exactly followGap from segment i-1 along the line
							// between them.
							tongueList[i].localPosition = tongueList[i-1].localPosition - (tongueList[i-1].localPosition - tongueList[i].localPosition).normalized * followGap;
						}
					}else{
						if (tongueList [0].parent != root) {
							tongueList[0].parent = root;
							tongueList[0].localScale *= 1.2f;
						}

						tongueList[0].Translate(Vector2.up * moveSpeed * Time.deltaTime);//舌头预备节点往前走
					}
				}

			}

		}


	}

	//初始化舌头
	public void Init(){

		catchTarget = null;
        catchObstacle = null;
		isBack = false;
		for (int i = 0; i < tongueList.Count; i++) {
			tongueList[i].parent = transform;
			tongueList[i].localPosition = Vector2.zero;
			tongueList[i].localEulerAngles = Vector2.zero;
			tongueList[i].localScale = new Vector3(1,1,1);
		}
	}

}
