// Builds the objects that the three scenes and the prefabs hold, as the engine player would read
// them from scene files, under the names that the code finds. Art is blank: sprites carry names.
using UnityEngine;

static class Scenes
{
	/// <summary>
	/// One clip is shared by every button, so each click prints "sound click".
	/// </summary>
	static readonly AudioClip click = new AudioClip { name = "click" };

	static GameObject Node(Transform parent, string name, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		// The position is set after parenting, so x and y are in the parent's space.
		g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y);
		return g;
	}

	static GameObject Sprite(Transform parent, string name, float x = 0, float y = 0)
	{
		GameObject g = Node(parent, name, x, y);
		// The sprite name is the object's own name, so "show" prints the name the code finds.
		g.AddComponent<UISprite>().spriteName = name;
		return g;
	}

	static GameObject Label(Transform parent, string name, string text = "", float x = 0, float y = 0)
	{
		GameObject g = Node(parent, name, x, y);
		g.AddComponent<UILabel>().text = text;
		return g;
	}

	static GameObject Button(Transform parent, string name, float x = 0, float y = 0)
	{
		GameObject g = Sprite(parent, name, x, y);
		g.AddComponent<UIButton>();
		// Each button also carries UIPlaySound, so every click plays the shared clip.
		g.AddComponent<UIPlaySound>().audioClip = click;
		return g;
	}

	static GameObject Circle(GameObject g, float radius, string tag = "Untagged")
	{
		// Triggers multiplies this radius by the object's lossy x scale.
		g.AddComponent<CircleCollider2D>().radius = radius;
		g.tag = tag;
		return g;
	}

	static GameObject Hidden(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	static T Tween<T>(GameObject g, Vector3 from, Vector3 to, bool playing = true) where T : UITweener, new()
	{
		// The tween is dynamic because from and to are declared on each tween subclass and not on
		// UITweener. With playing false the tween stays off until the code plays it.
		dynamic tween = g.AddComponent<T>();
		tween.from = from;
		tween.to = to;
		tween.enabled = playing;
		return tween;
	}

	// A UI root: its widget's height is 1280 and MatchScreen fits the width.
	static Transform Root(string name)
	{
		GameObject g = Node(null, name);
		g.AddComponent<UIRoot>();
		g.AddComponent<UIWidget>().height = 1280;
		// UIRoot's Awake scales the root by 2/1280, so 1280 UI units span the camera's two units.
		g.AddComponent<MatchScreen>();
		return g.transform;
	}

	public static void Start()
	{
		Node(Root("Start"), "Camera").AddComponent<Camera>();
		Node(null, "UmengManager").AddComponent<UmengManager>();
	}

	public static void Menu()
	{
		Transform root = Root("Menu");
		// The Menu root holds the menu music source.
		root.gameObject.AddComponent<AudioSource>();
		root.gameObject.AddComponent<ExitGame>();
		Node(root, "Camera").AddComponent<Camera>();
		Transform menuFace = Node(root, "menuFace").transform;
		Button(menuFace, "setBtn", 280, 560);
		Button(menuFace, "startBtn", 0, -400);
		Button(menuFace, "shopBtn", -280, 560);
		Label(menuFace, "nameLabel", "", 0, -200);
		Label(menuFace, "goldLabel", "", 0, 560);
		// Menu is added after the buttons and labels it uses, but waking is held until the build
		// ends, so order here does not affect Awake.
		menuFace.gameObject.AddComponent<Menu>();
		Hidden(Sprite(root, "mark"));
		SetFace(root);
		GameObject shopFace = Hidden(Node(root, "shopFace"));
		// The shop starts hidden, and its tween slides it in from x 720 to 0.
		Tween<TweenPosition>(shopFace, new Vector3(720, 0), Vector3.zero);
		GameObject scrollView = Node(shopFace.transform, "Scroll View");
		scrollView.AddComponent<UIScrollView>();
		Transform roles = Node(scrollView.transform, "roles").transform;
		for (int i = 0; i < 5; i++)
		{
			// The five rows lie at y 400, 200, 0, -200 and -400. In each row the hidden useBtn
			// sits on the getBtn, and getBtn holds a child label.
			GameObject row = Node(roles, "row" + i, 0, 400 - 200 * i);
			Label(Button(row.transform, "getBtn", 200).transform, "Label");
			Hidden(Button(row.transform, "useBtn", 200));
			row.AddComponent<RoleShow>();
		}
		Button(shopFace.transform, "backBtn", -280, 560);
		Label(shopFace.transform, "goldLabel", "", 0, 560);
		shopFace.AddComponent<ShopFace>();
		Node(null, "MusicManager").AddComponent<MusicManager>();
	}

	/// <summary>
	/// Menu and Game share this panel. It starts hidden and scales up from zero when its tween
	/// plays.
	/// </summary>
	static void SetFace(Transform parent)
	{
		GameObject setFace = Hidden(Node(parent, "setFace"));
		Tween<TweenScale>(setFace, Vector3.zero, Vector3.one);
		setFace.AddComponent<SetFace>();
		Sprite(Button(setFace.transform, "musicBtn", 0, 200).transform, "Sprite");
		Sprite(Button(setFace.transform, "soundBtn", 0, 50).transform, "Sprite");
		Sprite(Button(setFace.transform, "guideBtn", 0, -100).transform, "Sprite");
		Button(setFace.transform, "closeBtn", 250, 350);
		Button(setFace.transform, "backBtn", 0, -250);
		Sprite(setFace.transform, "companySprite", 0, -400);
	}

	public static void Game()
	{
		Transform root = Root("Game");
		Transform cam = Node(root, "Camera").transform;
		cam.gameObject.AddComponent<Camera>();
		cam.gameObject.AddComponent<UICamera>();
		cam.gameObject.AddComponent<CameraFollow>();
		cam.gameObject.AddComponent<AudioSource>();
		// The score panel is parented to the camera, which CameraFollow keeps on the player, so it
		// stays on screen.
		Transform scoreFace = Node(cam, "scoreFace", 0, 560).transform;
		Label(scoreFace, "teamALabel", "0", -200);
		Label(scoreFace, "teamBLabel", "0", 200);
		Label(scoreFace, "killMostLabel", "", 0, -50);
		Transform playerInfo = Node(scoreFace, "playerInfo", 0, -100).transform;
		Label(playerInfo, "scoreLabel", "0", -100);
		Label(playerInfo, "killLabel", "0", 100);
		scoreFace.gameObject.AddComponent<ScoreFace>();
		GameObject crown = Sprite(cam, "crown");
		// The crown starts at scale zero and stays there until its stopped tween is played.
		crown.transform.localScale = Vector3.zero;
		Tween<TweenScale>(crown, Vector3.zero, Vector3.one, false);
		Button(cam, "pawBtn", 200, -500);
		Button(cam, "tongueBtn", 300, -400);
		Button(cam, "setBtn", 300, 560);
		Sprite(cam, "guide");
		// The countdown stays hidden until PlayerController.RebirthTime shows it.
		Hidden(Label(cam, "countdownLabel"));
		Hidden(Sprite(cam, "mark"));
		GameObject resultFace = Node(cam, "resultFace");
		for (int i = 0; i < 5; i++)
		{
			// The rank rows lie at y 300, 180, 60, -60 and -180. Each has the four labels that
			// Rank.UpdateShow finds.
			GameObject rank = Node(resultFace.transform, "rank" + i, 0, 300 - 120 * i);
			foreach (string label in new[] { "nameLabel", "scoreLabel", "killLabel", "deathLabel" })
			{
				Label(rank.transform, label);
			}
			rank.AddComponent<Rank>();
		}
		Button(resultFace.transform, "backBtn", -150, -450);
		Button(resultFace.transform, "restartBtn", 150, -450);
		// This sprite starts disabled, so "show" prints it as "off".
		Sprite(resultFace.transform, "highlight").GetComponent<UISprite>().enabled = false;
		Sprite(resultFace.transform, "resultWordSprite", 0, 450);
		Label(resultFace.transform, "resultRewardLabel", "", 0, -300);
		Label(resultFace.transform, "killRewardLabel", "", 0, -350);
		resultFace.AddComponent<AudioSource>();
		// The slide from y 1280 starts off, so resultFace does not move until its tween is played.
		Tween<TweenPosition>(resultFace, new Vector3(0, 1280), Vector3.zero, false);
		resultFace.AddComponent<ResultFace>();
		Transform resultAnim = Node(cam, "resultAnim").transform;
		// Both result panels start hidden. Their sprites scale up from zero once the tweens are
		// played.
		Tween<TweenScale>(Sprite(Hidden(Node(resultAnim, "win")).transform, "Sprite"), Vector3.zero, Vector3.one, false);
		Transform failure = Hidden(Node(resultAnim, "failure")).transform;
		Tween<TweenScale>(Sprite(failure, "Sprite"), Vector3.zero, Vector3.one, false);
		Tween<TweenPosition>(Sprite(failure, "failureSprite"), new Vector3(0, 600), Vector3.zero, false);
		SetFace(cam);
		Node(root, "DiamondManager").AddComponent<DiamondManager>();
		var obstacleA = new Transform[5];
		var obstacleB = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			// Team A's obstacles are at x -150 and team B's at x 150, each at y -800, -400, 0, 400
			// and 800, with radius 40.
			obstacleA[i] = Circle(Sprite(root, "obstacle", -150, 400 * i - 800), 40, "Obstacle").transform;
			obstacleB[i] = Circle(Sprite(root, "obstacle", 150, 400 * i - 800), 40, "Obstacle").transform;
			// Five rivers of radius 120 run along x 0 at y -1000, -500, 0, 500 and 1000.
			Circle(Node(root, "river", 0, 500 * i - 1000), 120, "River");
		}
		// The obstacle arrays are set right after AddComponent. Waking is held until Build ends,
		// so GameManager's Awake already finds them.
		GameManager gameManager = root.gameObject.AddComponent<GameManager>();
		gameManager.obstacleA = obstacleA;
		gameManager.obstacleB = obstacleB;
	}

	// The Resources assets: blank clips named as MusicManager loads them, the role prefabs of the
	// shop and of the game, and the diamond.
	public static void Assets()
	{
		// These are the seven clips stored under "Music/" plus each name.
		foreach (string clip in new[] { "吐舌头音效", "攻击音效", "击中音效", "死亡音效", "吃钻石音效", "胜利音效", "失败音效" })
		{
			Resources.Add("Music/" + clip, new AudioClip { name = clip });
		}
		for (int n = 0; n < 5; n++)
		{
			// Each of the five role numbers gets a draggable sprite for the shop and a full role
			// for the game, under separate paths.
			GameObject shopRole = Sprite(null, "role_" + n);
			shopRole.AddComponent<UIDragScrollView>();
			Resources.Add("Prefab/shop/role_" + n, Feet(shopRole, n));
			Resources.Add("Prefab/role/role_" + n, Feet(Role(n), n));
		}
		GameObject diamond = Circle(Sprite(null, "diamond"), 15, "Diamond");
		diamond.AddComponent<Diamond>();
		// Once added, the diamond leaves the world and is only copied by DiamondManager.
		Resources.Add("Prefab/diamond", diamond);
	}

	// role_4 has a trail and two feet that Role_4_Anim moves.
	static GameObject Feet(GameObject role, int n)
	{
		if (n == 4)
		{
			Sprite(role.transform, "trail", 0, -100);
			Sprite(role.transform, "forwardFoot", 50, 60);
			Sprite(role.transform, "rearFoot", 50, -60);
			role.AddComponent<Role_4_Anim>();
		}
		return role;
	}

	static GameObject Role(int n)
	{
		GameObject body = Circle(Sprite(null, "role_" + n), 100);
		body.GetComponent<UISprite>().width = 200;
		// A scale of 0.425 matches level 0's BodyScale, so the body's radius of 100 acts as 42.5
		// in Triggers.
		body.transform.localScale = new Vector3(0.425f, 0.425f, 1);
		body.AddComponent<AudioSource>();
		body.AddComponent<RoleFunction>();
		GameObject triggerView = Circle(Node(body.transform, "triggerView"), 100);
		// A disabled collider is not live, so Triggers leaves it out until it is enabled.
		triggerView.GetComponent<CircleCollider2D>().enabled = false;
		triggerView.AddComponent<TriggerView>();
		GameObject tongueParent = Node(body.transform, "tongueParent", 0, 90);
		// The 14 tongue segments all start at tongueParent's origin, each with radius 20 and the
		// tag "Tongue".
		for (int i = 0; i < 14; i++)
		{
			Circle(Sprite(tongueParent.transform, "tongue_0"), 20, "Tongue").AddComponent<Tongue>();
		}
		tongueParent.AddComponent<TongueParent>();
		// The paw sits at y 130 and starts hidden. Paw's OnEnable starts the weapon cooling each
		// time it is shown.
		Hidden(Circle(Sprite(body.transform, "paw", 0, 130), 50)).AddComponent<Paw>();
		GameObject attackEffect = Hidden(Sprite(body.transform, "attackEffect"));
		UISpriteAnimation attackAnim = attackEffect.AddComponent<UISpriteAnimation>();
		attackAnim.namePrefix = "attack_";
		attackAnim.frames = 6;
		Hidden(Sprite(body.transform, "boomEffect")).AddComponent<AudioSource>();
		Label(body.transform, "nameLabel", "", 0, -130);
		// The sight circle has radius 1000, which acts as 425 at the starting body scale.
		Circle(Node(body.transform, "View"), 1000).AddComponent<View>();
		return body;
	}
}
