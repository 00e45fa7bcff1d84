/*
 * Drives the menu flow through the GameTest harness. Each test sends scripted commands such as
 * wait, click, type and key through Run, then checks scene names, widget text and visibility,
 * PlayerPrefs values and the lines written to output. After the splash test, each test begins with
 * "wait 2" so the Menu scene has replaced the splash before anything is touched. PlayerPrefs and
 * MusicManager._instance are shared state read back after each action. One test resets Engine and
 * reloads Program to replay a later launch over stored prefs.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashFitsTheWidthStartsAnalyticsAndLoadsTheMenu()
	{
		Run("wait 1");
		Assert.Equal(720, Get<UIWidget>("Start").width);
		// One second in, the splash is still up, stretched to 720 wide, and has already logged the
		// analytics start line.
		Assert.Contains("analytics start YOUR_UMENG_APP_KEY Taptap", output.ToString());
		Assert.Equal("Start", Scene);
		Run("wait 1");
		Assert.Equal("Menu", Scene);
		Assert.Equal(720, Get<UIWidget>("Menu").width);
		// The count shows that reaching the Menu scene does not start analytics a second time.
		Assert.Equal(1, Count("analytics start"));
	}

	[Fact]
	public void PauseResumeAndQuitAreReportedFromAnyScene()
	{
		Run("wait 2", "pause", "resume");
		// Quit goes to the engine as a message rather than through Run. The three events must
		// appear consecutively in this order, and carriage returns are stripped so line endings do
		// not matter.
		Engine.Send("OnApplicationQuit");
		Assert.Equal("Menu", Scene);
		Assert.Contains("analytics pause\nanalytics resume\nanalytics quit", output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void BackKeyQuits()
	{
		Run("wait 2");
		Assert.False(Application.quitting);
		Run("key Escape");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void FirstLaunchStoresDefaultsAndAGuestName()
	{
		Run("wait 2");
		// A fresh guest name is a fixed prefix followed by exactly six digits.
		Assert.Matches(new Regex("^游客[0-9]{6}$"), PlayerPrefs.GetString("name"));
		Assert.Equal(PlayerPrefs.GetString("name"), Text("Menu/menuFace/nameLabel"));
		Assert.Equal("0", Text("Menu/menuFace/goldLabel"));
		// Music, sound, guide and role_0 all default to 1.
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "music", "sound", "guide", "role_0" }.Select(PlayerPrefs.GetInt));
		Assert.Equal("role_0", PlayerPrefs.GetString("useRole"));
		Assert.True(Get<AudioSource>("Menu").enabled);
	}

	[Fact]
	public void LaterLaunchShowsWhatIsStored()
	{
		Run("wait 2");
		PlayerPrefs.SetString("name", "Frog");
		PlayerPrefs.SetInt("gold", 300);
		PlayerPrefs.SetInt("music", 0);
		PlayerPrefs.SetInt("sound", 0);
		// Reset and reload replay a launch over the prefs written above, so the menu must show
		// them instead of writing defaults.
		Engine.Reset();
		Program.Load();
		Run("wait 2");
		Assert.Equal("Frog", Text("Menu/menuFace/nameLabel"));
		Assert.Equal("300", Text("Menu/menuFace/goldLabel"));
		Assert.False(Get<AudioSource>("Menu").enabled);
		// Sound 0 from prefs reaches MusicManager as well as the menu's AudioSource.
		Assert.Equal(0, MusicManager._instance.sound);
	}

	/// <summary>
	/// The cases cover an empty name, a name with a space and an eleven-character name.
	/// </summary>
	[Theory]
	[InlineData("")]
	[InlineData("a b")]
	[InlineData("12345678901")]
	public void BadNamesAreRefused(string name)
	{
		Run("wait 2", "type Menu/menuFace/nameLabel " + name, "click Menu/menuFace/startBtn", "wait 1");
		Assert.Equal("请输入正确的名字", Text("Menu/menuFace/nameLabel"));
		// A second click while the refusal text sits in the label must neither start the game nor
		// store that text as the name.
		Run("click Menu/menuFace/startBtn", "wait 1");
		Assert.Equal("Menu", Scene);
		Assert.NotEqual(name, PlayerPrefs.GetString("name"));
		Assert.NotEqual("请输入正确的名字", PlayerPrefs.GetString("name"));
	}

	[Fact]
	public void AGoodNameIsStoredAndStartsTheGameOnce()
	{
		Run("wait 2", "type Menu/menuFace/nameLabel Frog");
		GameObject start = Program.Find("Menu/menuFace/startBtn").gameObject;
		// OnClick is sent directly twice, with the label changed in between; only the first click
		// counts, so the stored name stays Frog.
		start.SendMessage("OnClick");
		Get<UILabel>("Menu/menuFace/nameLabel").text = "Toad";
		start.SendMessage("OnClick");
		Run("wait 0.1");
		Assert.Equal("Frog", PlayerPrefs.GetString("name"));
		Assert.Equal("Game", Scene);
	}

	[Fact]
	public void SettingsToggleStoreAndActAtOnceThenClose()
	{
		Run("wait 2", "click Menu/menuFace/setBtn", "wait 0.5");
		Assert.True(Shown("Menu/mark") && Shown("Menu/setFace/companySprite"));
		Assert.False(Shown("Menu/setFace/backBtn"));
		Run("click Menu/setFace/musicBtn", "click Menu/setFace/soundBtn");
		// Clicks are counted after the two toggles so the guide toggle can be shown to play no
		// click sound.
		int clicks = Count("sound click");
		Run("click Menu/setFace/guideBtn");
		Assert.Equal(clicks, Count("sound click"));
		Assert.Equal(new[] { 0, 0, 0 }, new[] { "music", "sound", "guide" }.Select(PlayerPrefs.GetInt));
		Assert.False(Get<AudioSource>("Menu").enabled || Get<UISprite>("Menu/setFace/guideBtn/Sprite").enabled);
		Assert.Equal(0, MusicManager._instance.sound);
		Run("click Menu/setFace/musicBtn", "click Menu/setFace/soundBtn", "click Menu/setFace/guideBtn");
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "music", "sound", "guide" }.Select(PlayerPrefs.GetInt));
		Assert.True(Get<AudioSource>("Menu").enabled);
		Assert.Equal(1, MusicManager._instance.sound);
		// Closing hides the mark at once, while setFace stays shown until 0.3 s later.
		Run("click Menu/setFace/closeBtn");
		Assert.False(Shown("Menu/mark"));
		Assert.True(Shown("Menu/setFace"));
		Run("wait 0.3");
		Assert.False(Shown("Menu/setFace"));
	}

	const string Rows = "Menu/shopFace/Scroll View/roles/row";

	[Fact]
	public void ShopSellsAndSwitchesRoles()
	{
		Run("wait 2");
		PlayerPrefs.SetInt("gold", 600);
		Run("click Menu/menuFace/shopBtn", "wait 1");
		Assert.Equal(Vector3.zero, Program.Find("Menu/shopFace").localPosition);
		// Row prices in order; row 0 is the free starting role.
		Assert.Equal(new[] { "0", "500", "800", "1000", "20000" }, Enumerable.Range(0, 5).Select(i => Text(Rows + i + "/getBtn/Label")));
		Assert.NotNull(Program.Find(Rows + "3/role_3"));
		Assert.False(Shown(Rows + "0/getBtn") || Shown(Rows + "0/useBtn"));
		Run("click " + Rows + "1/getBtn");
		// Starting with 600 gold, buying row 1 for 500 leaves 100, and both gold labels show it.
		Assert.Equal(100, PlayerPrefs.GetInt("gold"));
		Assert.Equal("100", Text("Menu/shopFace/goldLabel"));
		Assert.Equal("100", Text("Menu/menuFace/goldLabel"));
		Assert.Equal(1, PlayerPrefs.GetInt("role_1"));
		Run("click " + Rows + "1/useBtn");
		Assert.Equal("role_1", PlayerPrefs.GetString("useRole"));
		// Using role 1 brings back the use button on row 0 and hides the one on row 1.
		Assert.True(Shown(Rows + "0/useBtn"));
		Assert.False(Shown(Rows + "1/useBtn"));
		Run("click Menu/shopFace/backBtn", "wait 0.4");
		Assert.False(Shown("Menu/shopFace"));
	}

	[Fact]
	public void BuyingWithTooLittleGoldChangesNothing()
	{
		// No gold is set here, so the default 0 is below row 1's price of 500.
		Run("wait 2", "click Menu/menuFace/shopBtn", "click " + Rows + "1/getBtn");
		Assert.Equal(0, PlayerPrefs.GetInt("gold"));
		Assert.Equal(0, PlayerPrefs.GetInt("role_1"));
		Assert.True(Shown(Rows + "1/getBtn"));
		Assert.False(Shown(Rows + "1/useBtn"));
	}

	[Fact]
	public void TheShopsRole4StepsOnATimer()
	{
		Run("wait 2", "click Menu/menuFace/shopBtn", "wait 0.1");
		Transform foot = Program.Find(Rows + "4/role_4/forwardFoot");
		float x = foot.localPosition.x;
		// The foot's x must flip to its negation within 1.5 s.
		Assert.True(Until(() => foot.localPosition.x == -x, 1.5f));
	}

	[Fact]
	public void OneSoundManagerAcrossScenesAndNoEffectsWhenSoundIsOff()
	{
		Run("wait 2", "click Menu/menuFace/startBtn", "wait 0.1");
		SceneManagerLoad("Menu");
		// Returning to Menu must not add a second MusicManager root.
		Assert.Single(Engine.Roots, g => g.name == "MusicManager");
		AudioSource source = Get<AudioSource>("Menu");
		int played = Count("sound 吃钻石音效");
		MusicManager._instance.SoundManager(source, 4);
		Assert.Equal(played + 1, Count("sound 吃钻石音效"));
		MusicManager._instance.sound = 0;
		// With sound set to 0, the same call must log nothing more.
		MusicManager._instance.SoundManager(source, 4);
		Assert.Equal(played + 1, Count("sound 吃钻石音效"));
	}

	static void SceneManagerLoad(string name)
	{
		// The load is asynchronous, so the short wait lets it finish before callers assert.
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);
		Run("wait 0.1");
	}
}
