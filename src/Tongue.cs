/*
 * Handles collisions for one tongue segment, reporting hits on enemy roles or obstacles to the
 * TongueParent above it and the RoleFunction on the role above that.
 */
using UnityEngine;

public class Tongue : MonoBehaviour {

	public RoleFunction rf;			//角色类
	TongueParent tongueParent;		//舌头父节点
	
	void Awake () {
		
		tongueParent = transform.parent.GetComponent<TongueParent> ();
		rf = transform.parent.parent.GetComponent<RoleFunction> ();
	}
	
	void Start(){
		
		// Team B tongues use the "tongue_1" sprite; team A keeps the sprite already set on the
		// object.
		if (rf.team == RoleFunction.Team.B) {
			GetComponent<UISprite>().spriteName = "tongue_1";
		}
	}

	void Update () {
		
		// While the owner is dead, the segment is pinned back under the tongue parent every frame,
		// undoing any reparenting.
		if (rf.isDeath) {
			transform.parent = tongueParent.transform;
			transform.localEulerAngles = Vector3.zero;
			transform.localPosition = Vector2.zero;
		}
	}

	void OnTriggerEnter2D( Collider2D other ){
	
		if (other.CompareTag ("TeamA") || other.CompareTag ("TeamB")) {

			RoleFunction _rf = other.GetComponent<RoleFunction>();
			// Ignores same-team roles, and all roles while the owner is caught or the tongue is
			// already anchored to an obstacle.
			if( _rf.team == rf.team ||  rf.isCaught || tongueParent.catchObstacle ){
				return;
			}

			_rf.Caught( transform );
			tongueParent.isBack = true;
			tongueParent.catchTarget = other.transform;
                        
		}else if( other.CompareTag( "Obstacle") ){

			if( rf.isCaught ){
				tongueParent.isBack = true;
				return;
			}

			// Anchors the tongue: TongueParent then pulls the owner toward the tip, and the
			// owner's TriggerView ends the pull when the owner touches this obstacle.
			rf.col.enabled = false;
			tongueParent.isBack = false;
			tongueParent.catchObstacle = other.transform;
			rf.triggerView.Caught( other.transform );
			rf.isWalk = false;


		}
		
	}
}
