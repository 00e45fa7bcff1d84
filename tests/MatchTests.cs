using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
	RoleFunction Enemy => game.teamB[0].GetComponent<RoleFunction>();
	TongueParent Tongue => player.tongueParent;

	[Fact]
	public void AMatchHasTenRolesAndThePlayerAsStored()
	{
		Run("wait 2");
		PlayerPrefs.SetString("useRole", "role_4");
		StartMatch(false);
		Assert.Equal(10, game.teamA.Concat(game.teamB).Distinct().Count(t => t.GetComponent<RoleFunction>()));
		Assert.Equal("player", game.teamA[0].name);
		Assert.Equal("role_4", Get<UISprite>("Game/player").spriteName);
		Assert.Equal(PlayerPrefs.GetString("name"), player.nameLabel.text);
		Assert.Equal(9, game.teamA.Concat(game.teamB).Select(t => t.GetComponent<RoleFunction>().nameLabel.text).Distinct().Count() - 1);
	}

	[Fact]
	public void ThePlayerWalksTowardThePointerAndTheCameraFollows()
	{
		Run("wait 2");
		PlayerPrefs.SetString("useRole", "role_4");
		StartMatch();
		Transform foot = player.transform.Find("forwardFoot");
		float footX = foot.localPosition.x;
		Run("touch 540 1500", "wait 1");
		Assert.InRange(player.transform.localPosition.y, 250, 350);
		Assert.InRange(player.transform.localPosition.x, -651, -649);
		Assert.Equal(player.transform.localPosition, Program.Find("Game/Camera").localPosition);
		Assert.True(player.isWalk);
		Assert.True(Until(() => foot.localPosition.x == -footX, 0.4f));
		Run("release");
		Assert.False(player.isWalk);
	}

	[Fact]
	public void TheTongueStretchesComesBackAndCoolsDown()
	{
		StartMatch();
		Run("click Game/Camera/tongueBtn", "wait 0.3");
		Assert.True(Tongue.gameObject.activeSelf);
		Assert.True(Tongue.transform.childCount < 14);
		Run("wait 1");
		Assert.False(Tongue.gameObject.activeSelf);
		Assert.Equal(14, Tongue.transform.childCount);
		Run("click Game/Camera/tongueBtn");
		Assert.False(Tongue.gameObject.activeSelf);
		Assert.Equal(1, Count("sound 吐舌头音效"));
		Run("wait 1", "click Game/Camera/tongueBtn");
		Assert.Equal(2, Count("sound 吐舌头音效"));
	}

	[Fact]
	public void TheTongueIgnoresATeammate()
	{
		StartMatch();
		RoleFunction mate = Park(game.teamA[1], -450, 0);
		Run("click Game/Camera/tongueBtn", "wait 1.5");
		Assert.False(mate.isCaught);
		Assert.Equal(new Vector3(-450, 0), mate.transform.localPosition);
	}

	[Fact]
	public void TheTongueCatchesAnEnemyAndDragsItBack()
	{
		StartMatch();
		Park(Enemy.transform, -450, 0);
		Run("click Game/Camera/tongueBtn");
		Assert.True(Until(() => Enemy.isCaught, 0.5f));
		Assert.True(Until(() => !Enemy.isCaught, 0.5f));
		Assert.True(Enemy.stopMove);
		Assert.InRange(Enemy.transform.localPosition.x, -650, -530);
		Run("wait 0.6");
		Assert.False(Enemy.stopMove);
	}

	[Fact]
	public void TheTonguePullsItsOwnerToAnObstacle()
	{
		StartMatch();
		player.transform.localPosition = new Vector2(-450, 0);
		Run("click Game/Camera/tongueBtn", "wait 1");
		Assert.InRange(player.transform.localPosition.x, -260, -150);
		Assert.False(Tongue.gameObject.activeSelf);
		Assert.True(player.col.enabled);
	}

	[Fact]
	public void APawHitDamagesKnocksBackAndItsScoreFliesToTheAttacker()
	{
		StartMatch();
		Enemy.curScore = 30;
		Run("click Game/Camera/pawBtn");
		Hit(player, Enemy);
		Assert.Equal(20, Enemy.hp);
		Assert.Equal(22, Enemy.curScore);
		Assert.True(Enemy.transform.localPosition.x > -550);
		Run("wait 0.5");
		Assert.Equal(8, player.curScore);
		Assert.Equal("8", Text("Game/Camera/scoreFace/playerInfo/scoreLabel"));
		Assert.Equal(new[] { 1, 1 }, new[] { "sound 击中音效", "sound 攻击音效" }.Select(Count));
	}

	[Fact]
	public void AHitUnderTheLastStepTakesALevel()
	{
		StartMatch();
		Enemy.Eat(10);
		Assert.Equal(50, Enemy.hp);
		Hit(player, Enemy);
		Assert.Equal(8, Enemy.curScore);
		Assert.Equal(1, Enemy.lv);
		Assert.Equal(40, Enemy.hp);
	}

	[Fact]
	public void AKillIsCountedOnceAndTheVictimRespawnsOnItsSide()
	{
		StartMatch();
		Enemy.hp = 20;
		Hit(player, Enemy);
		Run("wait 0.3");
		player.weaponCooling = false;
		Hit(player, Enemy);
		Assert.False(Enemy.gameObject.activeSelf);
		Assert.Equal(new[] { 1, 1 }, new[] { player.killCount, Enemy.deathCount });
		Assert.Equal("1", Text("Game/Camera/scoreFace/teamALabel"));
		Assert.Equal("1", Text("Game/Camera/scoreFace/playerInfo/killLabel"));
		Assert.NotNull(player.nameLabel.transform.Find("crown"));
		Assert.Equal(player.nameLabel.text, Text("Game/Camera/scoreFace/killMostLabel"));
		Run("wait 3");
		Assert.True(Enemy.gameObject.activeSelf);
		Assert.Equal(650, Enemy.transform.localPosition.x);
		Assert.Equal(40, Enemy.hp);
	}

	[Fact]
	public void DiamondsLieAboutAndEatingReachesTheNextLevel()
	{
		StartMatch();
		DiamondManager diamonds = Get<DiamondManager>("Game/DiamondManager");
		diamonds.enabled = true;
		Run("wait 1");
		Assert.Equal(30, diamonds.transform.childCount);
		diamonds.enabled = false;
		for (int i = 1; i < 30; i++)
		{
			Object.Destroy(diamonds.transform.GetChild(1).gameObject);
		}
		player.curScore = 9;
		int eaten = Count("sound 吃钻石音效");
		diamonds.transform.GetChild(0).localPosition = player.transform.localPosition;
		Run("wait 0.3");
		Assert.Equal(2, player.lv);
		Assert.Equal(50, player.hp);
		Assert.Equal(0.475f, player.transform.localScale.x, 3);
		Assert.Equal(eaten + 1, Count("sound 吃钻石音效"));
	}

	[Fact]
	public void AnAiAttacksAnEnemyInItsHalfWhichGoesHomeByTongue()
	{
		StartMatch();
		AI crosser = game.teamA[1].GetComponent<AI>();
		AI guard = game.teamB[1].GetComponent<AI>();
		RoleFunction crosserRole = Park(crosser.transform, 100, 0);
		Park(guard.transform, 400, 0);
		crosser.enabled = guard.enabled = true;
		Assert.True(Until(() => crosser.state == AI.State.GoHome && guard.state == AI.State.Attack, 0.1f));
		Assert.Contains(crosser.target, game.obstacleA);
		Assert.Equal(crosser.transform, guard.target);
		guard.enabled = false;
		Assert.True(Until(() => crosserRole.tongueParent.catchObstacle, 0.5f));
		Assert.True(Until(() => crosser.state == AI.State.Idle, 1));
		Assert.InRange(crosser.transform.localPosition.x, -240, -60);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheFortiethKillEndsTheMatchAndPaysTheReward(bool teamA)
	{
		StartMatch();
		Get<UILabel>(teamA ? "Game/Camera/scoreFace/teamALabel" : "Game/Camera/scoreFace/teamBLabel").text = "39";
		Enemy.hp = player.hp = 1;
		Hit(teamA ? player : Enemy, teamA ? Enemy : player);
		Assert.True(Shown("Game/Camera/resultFace"));
		Assert.True(Shown(teamA ? "Game/Camera/resultAnim/win" : "Game/Camera/resultAnim/failure"));
		Assert.False(player.enabled || game.teamB[2].GetComponent<AI>().enabled || Get<CameraFollow>("Game/Camera").enabled);
		Assert.True(Get<AudioSource>("Game/Camera").paused);
		Assert.Equal(teamA ? 150 : 50, PlayerPrefs.GetInt("gold"));
		Run("click Game/Camera/resultFace/restartBtn", "wait 0.1");
		Assert.NotSame(game, Get<GameManager>("Game"));
	}

	[Fact]
	public void TheResultRanksTheRolesAndPaysNoBonusWhenAnotherKilledMost()
	{
		StartMatch();
		RoleFunction mate = game.teamA[1].GetComponent<RoleFunction>();
		mate.killCount = 5;
		mate.curScore = 7;
		Get<UILabel>("Game/Camera/scoreFace/teamALabel").text = "39";
		Enemy.hp = 1;
		Hit(player, Enemy);
		string rank = "Game/Camera/resultFace/rank";
		Assert.Equal(new[] { mate.nameLabel.text, "107", "5", "0" }, new[] { "nameLabel", "scoreLabel", "killLabel", "deathLabel" }.Select(l => Text(rank + "0/" + l)));
		Assert.Equal(player.nameLabel.text, Text(rank + "1/nameLabel"));
		Assert.Equal(Program.Find(rank + "1").localPosition.y, Program.Find("Game/Camera/resultFace/highlight").localPosition.y);
		Assert.Equal(new[] { "100", "0" }, new[] { "resultRewardLabel", "killRewardLabel" }.Select(l => Text("Game/Camera/resultFace/" + l)));
		Run("click Game/Camera/resultFace/backBtn", "wait 0.1");
		Assert.Equal("100", Text("Menu/menuFace/goldLabel"));
	}

	[Fact]
	public void TheGuideSettingsAndRespawnCountdownInAMatch()
	{
		StartMatch();
		Assert.True(Shown("Game/Camera/guide"));
		Run("click Game/Camera/setBtn", "wait 0.5");
		Assert.True(Shown("Game/Camera/setFace/backBtn"));
		Assert.False(Shown("Game/Camera/setFace/companySprite"));
		Run("click Game/Camera/setFace/guideBtn");
		Assert.False(Shown("Game/Camera/guide"));
		Run("click Game/Camera/setFace/guideBtn", "click Game/Camera/setFace/closeBtn", "wait 0.4");
		Assert.True(Shown("Game/Camera/guide"));
		Assert.False(Shown("Game/Camera/setFace"));
		player.hp = 1;
		Hit(Enemy, player);
		Assert.True(Until(() => Shown("Game/Camera/countdownLabel"), 0.2f));
		Assert.Equal("3", Text("Game/Camera/countdownLabel"));
		Run("wait 1.1");
		Assert.Equal("2", Text("Game/Camera/countdownLabel"));
		Run("wait 2");
		Assert.False(Shown("Game/Camera/countdownLabel"));
		Assert.True(player.gameObject.activeSelf);
		Run("click Game/Camera/setBtn", "click Game/Camera/setFace/backBtn", "wait 0.1");
		Assert.Equal("Menu", Scene);
	}
}
