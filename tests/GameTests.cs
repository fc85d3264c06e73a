/*
 * Drives the game through the example's Load and Play and checks the loaded level, the GUI lines
 * of the last frame, the live objects and the stored prefs. All of these are static, so each test
 * loads a scene before it plays and depends on the constructor emptying the prefs.
 */
using UnityEngine;
using Xunit;
using static Example;

public class GameTests
{
	static string Level => Application.loadedLevelName;
	static string Drawn => string.Join("\n", GUI.drawn);
	static GameObject Serge => GameObject.live.Find(o => o.tag == "serge");

	/// <summary>
	/// xUnit makes a new instance for each test, so each one starts with no prefs, including any
	/// that were read from PlayerPrefs.txt.
	/// </summary>
	public GameTests() => PlayerPrefs.DeleteAll();

	[Fact]
	public void MainMenu()
	{
		Load("menu");
		Play("click 60 200");
		Assert.Equal("introAngry", Level);
		Play("click 30 440");
		Assert.Equal("levels", Level);
		Load("menu");
		Play("click 700 370");
		Assert.Equal("scores", Level);
		Play("click 320 100");
		Assert.Equal("menu", Level);
		Play("click 700 440");
		Assert.True(Application.quit);
	}

	[Fact]
	public void LevelSelect()
	{
		Levels("plan1", "click 400 300", "levels");
		Play("click 150 300");
		Assert.Equal("angryNiveau1", Level);
		PlayerPrefs.SetInt("score1", 500);
		Levels("plan2", "click 400 300", "angryNiveau2");
		PlayerPrefs.SetInt("score2", 500);
		Levels("plan3", "click 600 300", "angryNiveau3");
	}

	static void Levels(string plan, string click, string level)
	{
		Load("levels");
		// "wait 0" gives frames 0, yet Play still runs the one frame that carries the input, so
		// Update and OnGUI run once and GUI.drawn is filled.
		Play("wait 0");
		// Single fails unless exactly one of plan1 to plan3 has its renderer enabled.
		Assert.Equal(plan, Assert.Single(GameObject.live, o => o.renderer?.enabled == true).name);
		Play(click);
		Assert.Equal(level, Level);
	}

	[Fact]
	public void AimAndLaunch()
	{
		Load("angryNiveau1");
		var start = Serge.transform.position;
		var cam = Camera.main.transform;
		// Worked out before the drag moves anything: with the camera at (0, 1), x = 0 + (100 -
		// 400) / 100 = -3, y = 1 + (300 - 240) / 100 = 1.6, and z = 0.
		var point = Camera.main.ScreenToWorldPoint(new Vector2(100, 300));
		Play("drag 100 300");
		Assert.Equal(point, Serge.transform.position);
		Play("release");
		// With start (-2.68, 1.37, 0) and point (-3, 1.6, 0), the expected velocity is about
		// (4.78, -3.50, 0); Vector3 equality here compares the floats exactly.
		Assert.Equal((start - point) * 15f, Serge.transform.rigidbody.velocity);
		Assert.True(Serge.transform.rigidbody.useGravity);
		// 0.5 s is 25 frames; the "wait 4" below adds 200 more.
		Play("wait 0.5");
		Assert.InRange(cam.position.x, 1f, 7f);
		Play("wait 4");
		Assert.Equal(start, Serge.transform.position);
		Assert.Equal(Vector3.zero, Serge.transform.rigidbody.velocity);
		Assert.Equal(0f, cam.position.x);
	}

	[Fact]
	public void ScoreAndWonLevel()
	{
		Load("angryNiveau2");
		// Level 2 gets three perso objects (level[^1] - '1' is 1 in the table {1, 3, 4}), so one
		// hit leaves two.
		Play("hit decor");
		Play("hit perso");
		Assert.Contains("Score : 550", Drawn);
		Assert.Equal(2, GameObject.live.FindAll(o => o.tag == "perso").Count);
		Load("angryNiveau1");
		Play("hit perso");
		Assert.Equal(500, PlayerPrefs.GetInt("score1"));
		Assert.Equal("levels", Level);
	}

	[Fact]
	public void LastLevel()
	{
		PlayerPrefs.SetInt("score1", 500);
		PlayerPrefs.SetInt("score2", 1500);
		WinLevel3();
		Assert.Equal(4000, PlayerPrefs.GetInt("scoreTotal"));
		Assert.False(PlayerPrefs.HasKey("score1") || PlayerPrefs.HasKey("score2") || PlayerPrefs.HasKey("score3"));
		Assert.Equal("gagne", Level);
		WinLevel3();
		Assert.Equal(4000, PlayerPrefs.GetInt("scoreTotal"));
	}

	static void WinLevel3()
	{
		Load("angryNiveau3");
		// Level 3 holds four perso objects, one hit for each.
		for (var i = 0; i < 4; i++)
			Play("hit perso");
	}

	[Fact]
	public void TimeRunsOut()
	{
		Load("angryNiveau1");
		Play("wait 0");
		Assert.Contains("\"59\"", Drawn);
		Play("wait 60");
		Assert.Equal("perdu", Level);
		Play("click 30 440");
		Assert.Equal("menu", Level);
	}

	[Fact]
	public void OverviewCamera()
	{
		Load("angryNiveau1");
		var l = Serge.GetComponent<lancer>();
		var start = Serge.transform.position;
		Play("click 30 440");
		Assert.True(l.vueEnsemble.enabled);
		// Only the object tagged MainCamera counts for Camera.main, and its Camera is the normal
		// one, so with it disabled there is none.
		Assert.Null(Camera.main);
		Play("drag 100 300");
		Assert.Equal(start, Serge.transform.position);
		Play("click 30 440");
		Assert.True(l.normal.enabled);
		Play("drag 100 300");
		Assert.NotEqual(start, Serge.transform.position);
	}

	[Fact]
	public void WinnerName()
	{
		foreach (var name in new[] { "Serge", "Bob" })
		{
			WinLevel3();
			Assert.Contains("\" VOTRE NOM \"", Drawn);
			Play("type " + name);
			Play("click 700 440");
		}
		Assert.Equal("Bob", PlayerPrefs.GetString("joueur"));
		Assert.Equal("Serge", PlayerPrefs.GetString("winneur"));
		Assert.Equal("menu", Level);
	}

	[Fact]
	public void ScoresScreen()
	{
		Load("scores");
		Play("wait 0");
		Assert.Contains("Pas de meilleur score !", Drawn);
		PlayerPrefs.SetString("winneur", "Serge");
		PlayerPrefs.SetInt("scoreTotal", 4000);
		Play("wait 0");
		Assert.Contains("Meilleur score :Serge - 4000", Drawn);
		Play("click 320 170");
		Assert.False(PlayerPrefs.HasKey("winneur") || PlayerPrefs.HasKey("scoreTotal"));
	}
}
