using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamStatsTests : EngineTest
{
	[Fact]
	public void CountdownShowsMinutesAndSecondsOnAllThreeTimers()
	{
		GamStats stats = Level.Stats();
		Engine.Frame(0.1f);
		// Level.Stats starts the clock at 125.7, so one 0.1 s frame leaves 125.6, whose 125 whole
		// seconds read as 2 minutes 5 seconds.
		Assert.Equal("02:05", stats.timer.text);
		Assert.Equal("02:05", stats.RemainingTimeComp.text);
		Assert.Equal("02:05", stats.RemainingTimeOver.text);
	}

	[Fact]
	public void CountdownOpensGameOverOnceAtZeroAndFreezesTime()
	{
		GamStats stats = Level.Stats();
		// The first frame leaves 0.05 and the menu stays shut; the second leaves -0.05, the first
		// value below zero.
		stats.timeleft = 0.15f;
		Engine.Frame(0.1f);
		Assert.False(stats.Menues[2].activeSelf);
		Engine.Frame(0.1f);
		Assert.True(stats.Menues[2].activeSelf);
		Assert.Equal(0, Time.timeScale);
		// The menu is closed by hand to show it is not reopened: at timeScale 0 every frame has a
		// deltaTime of 0, so the count stays at -0.05 through the next ten frames.
		stats.Menues[2].SetActive(false);
		Play(1);
		Assert.False(stats.Menues[2].activeSelf);
		Assert.Equal(-0.05f, stats.timeleft, 3);
	}

	[Fact]
	public void HealthFallsByTheDamageAndAtZeroTheGameOverMenuFollows3SecondsLater()
	{
		GamStats stats = Level.Stats();
		Engine.Frame(0.1f);
		stats.CalculatePlayerHealth(30);
		Assert.Equal(70, stats.PlayerHP.value);
		Assert.True(stats.PlayerCamera.activeSelf);

		string printed = Printed(() => stats.CalculatePlayerHealth(70));
		Assert.Contains("AdsTest stand-in: no interstitial ad shown", printed);
		Assert.False(stats.PlayerCamera.activeSelf);
		Assert.True(stats.Die_Camera.activeSelf);
		Assert.False(stats.HudCanvas.activeSelf);
		Assert.False(stats.audio_Obj.activeSelf);
		// The slider clamps at 0, so more damage leaves health at 0 and must not print a second
		// interstitial line.
		Assert.DoesNotContain("interstitial", Printed(() => stats.CalculatePlayerHealth(10)));
		// The health reached 0 at clock 0.1, left by the first frame, so a 3 s delay falls due at
		// 3.1: 29 frames reach 3.0 with the menu still shut, and the 30th reaches 3.1 within the
		// engine's 1e-5 tolerance.
		Play(2.9f);
		Assert.False(stats.Menues[2].activeSelf);
		Play(0.1f);
		Assert.True(stats.Menues[2].activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void NoDamageWhilePaused()
	{
		GamStats stats = Level.Stats();
		stats.Menues[0].SetActive(true);
		// No frame is played, so only Awake has run; the open pause menu alone must keep the
		// damage from landing.
		stats.CalculatePlayerHealth(100);
		Assert.Equal(100, stats.PlayerHP.value);
		Assert.True(stats.PlayerCamera.activeSelf);
	}

	[Fact]
	public void KillsCountOnlyWhileAnEnemyIsActive()
	{
		GamStats stats = Level.Stats();
		stats.totalkill = Level.Make("Kills").AddComponent<Text>();
		stats.targettoKill = 10;
		stats.Die_SOund = new AudioClip();
		// With no active object tagged Enemy yet, this call must not count a kill.
		stats.ChkTarget();
		Assert.Equal(0, stats.kill_count);
		Level.Tagged("Enemy", Vector3.zero);
		for (int kill = 0; kill < 3; kill++)
			stats.ChkTarget();
		Assert.Equal("3/10", stats.totalkill.text);
		// The stub AudioSource records each PlayOneShot clip, so three kills must give the death
		// sound three times.
		Assert.Equal(new[] { stats.Die_SOund, stats.Die_SOund, stats.Die_SOund }, stats.GetComponent<AudioSource>().oneShots);
	}

	[Fact]
	public void TheChosenVehicleTurnsOnAtLevelStart()
	{
		GamStats stats = Level.Stats();
		// Awake has already run inside Level.Stats with the stored 1, so the choice is expected to
		// be read no earlier than Start in the first frame; the stored 2 picks index 1.
		PlayerPrefs.SetInt("Vehicle", 2);
		Engine.Frame(0.1f);
		Assert.True(stats.HeliRobotSelection[1].activeSelf);
		Assert.False(stats.HeliRobotSelection[0].activeSelf);
	}

	[Fact]
	public void BriefingOkStartsTheJumpAndOkmsgClosesTheMessage()
	{
		GamStats stats = Level.Stats();
		stats.msgbox = Level.Make("MessageBox");
		stats.HudCanvas.SetActive(false);
		Engine.Frame(0.1f);
		// Pressed at clock 0.1, after the first frame; the timings below count from here.
		stats.BtnAction("ok");
		Assert.False(stats.Dummy_zombies.activeSelf || stats.Dummy_wayp.activeSelf || stats.HeliRobot.activeSelf);
		Assert.True(stats.JumpHeliRobot.activeSelf && stats.playerSelection[0].activeSelf);
		Assert.False(stats.objpanel);
		// The panel is expected up 0.7 s after ok and gone by 0.8 s; the smoke is expected between
		// 1.9 s and 2.0 s.
		Play(0.7f);
		Assert.True(stats.Obj_Panels[0].activeSelf);
		Play(0.1f);
		Assert.False(stats.Obj_Panels[0].activeSelf);
		Assert.True(stats.Level_Asset[0].activeSelf && stats.HudCanvas.activeSelf);
		Play(1.1f);
		Assert.False(stats.smoke.activeSelf);
		Play(0.1f);
		Assert.True(stats.smoke.activeSelf);

		stats.BtnAction("okmsg");
		Assert.Null(GameObject.Find("MessageBox"));
	}

	[Fact]
	public void MainMenuPlaysAndOpensTheStore()
	{
		GamStats stats = Level.Stats();
		stats.Menues = new[] { Level.Make("MainMenu"), Level.Make("LevelSelect", false) };
		// OpenURL only prints its argument here, so the test looks for each store link's id in
		// what is printed.
		Assert.Contains("id=Example+Studio", Printed(() => stats.BtnAction("More")));
		Assert.Contains("id=com.example.zombiegame", Printed(() => stats.BtnAction("Rate")));
		Time.timeScale = 0;
		stats.BtnAction("play");
		Assert.True(stats.Menues[1].activeSelf);
		Assert.False(stats.Menues[0].activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseMenuPausesResumesAndLoadsLevels()
	{
		GamStats stats = Level.Stats();
		Application.loadedLevel = 3;
		Assert.Contains("no video ad shown", Printed(() => stats.BtnAction("Pause")));
		Assert.True(stats.Menues[0].activeSelf);
		Assert.False(stats.audio_Obj.activeSelf || stats.HudCanvas.activeSelf);
		Assert.Equal(0, Time.timeScale);
		stats.BtnAction("Resume");
		Assert.False(stats.Menues[0].activeSelf);
		Assert.True(stats.audio_Obj.activeSelf && stats.HudCanvas.activeSelf);
		Assert.Equal(1, Time.timeScale);

		stats.BtnAction("Pause");
		// Replay from the reopened pause menu reloads level 3 and must set timeScale, left at 0 by
		// Pause, back to 1.
		Assert.Contains("LoadLevel(3)", Printed(() => stats.BtnAction("Replay")));
		Assert.Equal(1, Time.timeScale);
		Time.timeScale = 0;
		stats.BtnAction("Main");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverMenuReplaysOrGoesToTheMainMenu()
	{
		GamStats stats = Level.Stats();
		stats.Menues[2].SetActive(true);
		Application.loadedLevel = 3;
		Time.timeScale = 0;
		Assert.Contains("LoadLevel(3)", Printed(() => stats.BtnAction("Replay")));
		Assert.Equal(1, Time.timeScale);
		stats.BtnAction("Main");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LevelCompleteMenuUnlocksTheNextLevelOnlyFromTheLastUnlocked()
	{
		GamStats stats = Level.Stats();
		stats.Menues[1].SetActive(true);
		Application.loadedLevel = 3;
		PlayerPrefs.SetInt("unlockedLevels", 3);
		Time.timeScale = 0;
		Assert.Contains("no interstitial ad shown", Printed(() => stats.BtnAction("Replay")));
		// Replay on level 3 with 3 unlocked is expected to make it 4. Next then sees level 3
		// against 4, leaves the count and loads 4. Main sees 4 against 4 and makes it 5. LoadLevel
		// here keeps the scene, so the menu stays open between presses.
		Assert.Equal(4, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		stats.BtnAction("Next");
		Assert.Equal(4, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal(4, Application.loadedLevel);
		stats.BtnAction("Main");
		Assert.Equal(5, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MenuButtonsDoNothingWhileTheirMenuIsOff()
	{
		GamStats stats = Level.Stats();
		Application.loadedLevel = 3;
		Time.timeScale = 0;
		stats.HudCanvas.SetActive(false);
		string printed = Printed(() =>
		{
			foreach (string button in new[] { "Resume", "Replay", "Main", "Next", "play", "More", "Rate" })
				stats.BtnAction(button);
		});
		// Level.Stats leaves every menu in Menues off, so no button may reach Application. The
		// level and timeScale must keep the values set above, the HUD must stay hidden, and the
		// unlock count stays at the 0 that GetInt gives for a missing key.
		Assert.DoesNotContain("Application.", printed);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(0, Time.timeScale);
		Assert.False(stats.HudCanvas.activeSelf || stats.Menues[1].activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedLevels"));
	}
}
