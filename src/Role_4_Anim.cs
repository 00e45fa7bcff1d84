/*
 * Animates a role by flipping sprites. The trail turns 180 degrees about y every 0.3 to 0.4 s from
 * a random start, and the feet swap sides. In the Menu scene the feet step on their own repeating
 * timer. In other scenes they step every walkRate seconds only while RoleFunction reports isWalk,
 * and they are hidden otherwise.
 */
using UnityEngine;

public class Role_4_Anim : MonoBehaviour {

	private Transform trail;
	private Transform forwardFoot;
	private Transform rearFoot;

	private UISprite forwardFootSprite;
	private UISprite rearFootSprite;

	private Vector2 forwardFootPos;
	private Vector2 rearFootPos;

	private float angle = 180;
	private float walkRate = 0.3f;
	private bool isGame;
	private float timer;
	private RoleFunction rf;

	// Use this for initialization
	void Start () {
		trail = transform.Find ("trail");
		forwardFoot = transform.Find ("forwardFoot");
		rearFoot = transform.Find ("rearFoot");

		forwardFootSprite = forwardFoot.GetComponent <UISprite>();
		rearFootSprite = rearFoot.GetComponent <UISprite>();

		forwardFootPos = forwardFoot.localPosition;
		rearFootPos = rearFoot.localPosition;

		// The random delay and period keep several roles from moving in step.
		InvokeRepeating ("Shake", Random.Range (0f, 1f), Random.Range (0.3f, 0.4f));

		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "Menu") {
			isGame = false;
			InvokeRepeating ("Walk", Random.Range (0f, 1f), Random.Range (0.3f, 0.4f));
		} else {
			isGame = true;
			rf = GetComponent <RoleFunction>();
		}
    }
	
    void Update(){
		if (isGame) {
			if (rf.isWalk) {
				timer += Time.deltaTime;
				if (timer > walkRate) {
					Walk();
					timer = 0;
				}
			} else {
				forwardFootSprite.enabled = false;
				rearFootSprite.enabled = false;
			}
		}
	}

	void Shake() {
		trail.localEulerAngles = new Vector3(0, trail.localEulerAngles.y + angle, 0);
		
	}

	void Walk() {
		if (!forwardFootSprite.enabled) {
			forwardFootSprite.enabled = true;
			rearFootSprite.enabled = true;
		}
		// Each step mirrors a foot across x and flips it 180 degrees about y, while its y stays at
		// the starting value.
		forwardFoot.localPosition = new Vector2(-forwardFoot.localPosition.x, forwardFootPos.y);
		forwardFoot.localEulerAngles = new Vector3 (0, forwardFoot.localEulerAngles.y + angle, 0);

		rearFoot.localPosition = new Vector2(-rearFoot.localPosition.x, rearFootPos.y);
		rearFoot.localEulerAngles = new Vector3 (0, rearFoot.localEulerAngles.y + angle, 0);
		
	}
}
