/*
 * Acts as an AI vision trigger: decides how an AI role reacts to objects entering its view by
 * setting target, direction or state on the AI component. Roles without AI return at once.
 */
using UnityEngine;

public class View : MonoBehaviour {

	Transform parent;				//父物体
	AI ai;							//ai脚本
	RoleFunction rf;				//角色脚本
	void Start () {

		parent = transform.parent;
		ai = parent.GetComponent<AI>();
		rf = parent.GetComponent<RoleFunction>();
	}

	void OnTriggerEnter2D( Collider2D other ){

		if (!ai) {
			return;
		}

		// Enemies are recognised only by the tag of otherTeam[0].
		if ( other.CompareTag(ai.otherTeam[0].tag) ){

			//如果自己不在别人的区域内，而且对方在自己的区域内就攻击
			if (!rf.anotherArea && other.GetComponent<RoleFunction>().anotherArea) {
				ai.target = other.transform;
				ai.state = AI.State.Attack;
			}
			
		}else if( other.CompareTag("Tongue") ){
			
			// Ignores tongues whose owner has the same tag as this role.
			if(other.GetComponent<Tongue>().rf.transform.CompareTag( transform.parent.tag ) ){
				return;
			}
			
			// Dodges sideways, using the direction to the tongue rotated 90 degrees, with Dir
			// picking the side at random.
			ai.targetDir = ( Quaternion.Euler(0,0,90) * (other.transform.position - transform.position).normalized * Dir() );//舌头的方向涉及到两个节点的位置，所以要将旋转半径当做垂直方向向我移动			
			ai.Init();
			
		}else if( other.CompareTag( "Diamond") ){//碰上钻石就吃
			
			// Diamonds and rivers redirect only an idle AI with no target, so attacks and eating
			// are not interrupted.
			if( ai.state == AI.State.Idle && ai.target == null){
				ai.target = other.transform;
				ai.targetDir = (other.transform.position - parent.position).normalized;
				ai.state = AI.State.Eating;
			}
			
		}else if ( other.CompareTag("River")){
			
			//如果当前状态为普通状态并且目标为null
			if( ai.state == AI.State.Idle && ai.target == null ){
				//如果河流流动的方向与我移动的方向相反时在转向
				if( Vector2.Angle( other.transform.position - transform.position, transform.up) > 90 ){
					return;
				}
				// Turns 130 to 179 degrees away from the facing, because integer Random.Range
				// excludes 180; Dir picks left or right.
				ai.targetDir = Quaternion.Euler( 0, 0, Random.Range( 130, 180) ) * transform.up * Dir();//否则随机向另一边移动
			}
		}
		
	}

	private int Dir(){
		
		// Integer Random.Range excludes the maximum, so this yields 0 or 1, mapped to -1 or 1 with
		// even odds.
		int value = Random.Range( 0, 2 );
		if (value == 0) {
			value = -1;
		} else {
			value = 1;
		}
		
		return value;
	}
}
