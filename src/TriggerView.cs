/*
 * Uses a circle trigger on a role that is switched on only while the role is pulled toward a known
 * transform, and ends the pull when that transform touches it.
 */
using UnityEngine;

public class TriggerView : MonoBehaviour {
	
	RoleFunction rf;				//角色功能脚本
	CircleCollider2D circle;		//触发器碰撞器
	Transform catchMe;				//捕捉到我的目标
	
	void Start () {
	
		rf = transform.parent.GetComponent<RoleFunction>();
		circle = GetComponent<CircleCollider2D>();
	}

	void OnTriggerEnter2D( Collider2D other ){
		
		if (catchMe != null && other.transform == catchMe ) {
			CloseTriggerView();
			// Reaching the anchored obstacle resets and hides the role's own tongue and restores
			// its collider; reaching anything else ends the capture through CaughtEnd.
			if( other.CompareTag("Obstacle") ){
				rf.tongueParent.Init();
				rf._tongueParent.gameObject.SetActive(false);
				rf.col.enabled = true;
				rf.DetectionArea();				
			}else{				
				rf.CaughtEnd();
			}
		}
	}

	//检测到目标捕捉到我
	public void Caught( Transform catchMe ){
		
		this.catchMe = catchMe;
		circle.enabled = true;
	}
	
	//关闭触发器检测
	public void CloseTriggerView(){
		
		catchMe = null;
		circle.enabled = false;
	}
}
