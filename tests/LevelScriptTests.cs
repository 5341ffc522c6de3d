/*
 * Checks the smaller level scripts, each on its own object wired by hand, most of them beside a
 * Level.Stats level they report to: the light that spots the player, the intro's timed camera
 * cuts, the objective pickup, the intro pose setter and the fire button. Trigger contacts are
 * faked by sending OnTriggerStay with a collider whose object name, Zombie or Player, is what the
 * script tests. Timed steps are checked one 0.1 s frame before and at the expected moment, counted
 * from the first frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelScriptTests : EngineTest
{
	[Fact]
	public void LightSpottingThePlayerOpensGameOverAndIgnoresOtherNames()
	{
		GamStats stats = Level.Stats();
		GameObject light = Level.Make("Light");
		light.AddComponent<LightCollider>();
		Engine.Frame(0.1f);
		// SendMessage hands the collider to OnTriggerStay as its one argument, and a component's
		// name is its object's, so Touching sets the name the script compares.
		light.SendMessage("OnTriggerStay", Touching("Zombie"));
		Assert.False(stats.Menues[2].activeSelf);
		Assert.Equal(1, Time.timeScale);
		light.SendMessage("OnTriggerStay", Touching("Player"));
		Assert.True(stats.Menues[2].activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void IntroCutsAt8And21And24Seconds()
	{
		GamStats stats = Level.Stats();
		ObjManager intro = Level.Make("Intro").AddComponent<ObjManager>();
		intro.cams = new[] { Level.Make("Cam0"), Level.Make("Cam1", false), Level.Make("Cam2", false) };
		intro.Robot = new[] { Level.Make("Robot0"), Level.Make("Robot1", false) };
		intro.obj_Panel = Level.Make("Briefing");
		intro.PlayerAsset = new[] { Level.Make("PlayerAsset", false) };
		intro.Canvasobj = Level.Make("Canvas", false);
		intro.Obj_Text = Level.Make("ObjectiveText", false);
		intro.Dummy_Zombies = Level.Make("IntroZombies");
		intro.Dummy_Wp = Level.Make("IntroWayPoints");
		intro.smoke = Level.Make("IntroSmoke", false);
		Engine.Frame(0.1f);
		// Each cut is expected to count from the first frame at clock 0.1: after 79 more frames
		// the clock reads 8.0 and Cam0 is still on, and the next frame, at 8.1, switches.
		Play(7.9f);
		Assert.True(intro.cams[0].activeSelf);
		Play(0.1f);
		Assert.False(intro.cams[0].activeSelf);
		Assert.True(intro.cams[1].activeSelf && intro.Obj_Text.activeSelf);
		// Thirteen more seconds bring clock 21.1 for the second cut; three more bring 24.1 for the
		// last.
		Play(13);
		Assert.False(intro.cams[1].activeSelf || intro.Robot[0].activeSelf);
		Assert.True(intro.cams[2].activeSelf && intro.Robot[1].activeSelf);
		Play(3);
		Assert.False(intro.cams[2].activeSelf || intro.obj_Panel.activeSelf || stats.objpanel);
		// The ?? makes this fail if either intro object is still found.
		Assert.Null(GameObject.Find("IntroZombies") ?? GameObject.Find("IntroWayPoints"));
		Assert.True(intro.PlayerAsset[0].activeSelf && intro.Canvasobj.activeSelf && intro.smoke.activeSelf);
	}

	[Fact]
	public void ObjectiveReachedByThePlayerCompletesTheLevel4SecondsLater()
	{
		GamStats stats = Level.Stats();
		ObjectivePick objective = Level.Make("Objective").AddComponent<ObjectivePick>();
		objective.camera_dummy = Level.Make("DummyCamera", false);
		objective.Dumm_Player = Level.Make("DummyPlayer", false);
		objective.Player = Level.Make("PlayerRig");
		objective.playercam = stats.PlayerCamera;
		objective.objectivepicked = Level.Make("ObjectivePicked");
		// The objective shares the level's HUD and audio objects, so what it turns off shows
		// through stats.
		objective.HudCanvas = stats.HudCanvas;
		objective.audio_Obj = stats.audio_Obj;
		Application.loadedLevel = 3;
		PlayerPrefs.SetInt("unlockedLevels", 2);
		Engine.Frame(0.1f);
		objective.gameObject.SendMessage("OnTriggerStay", Touching("Zombie"));
		Assert.False(objective.camera_dummy.activeSelf);

		// Touched at clock 0.1, so a 4 s wait ends at 4.1: 39 frames reach 4.0 with the menu still
		// off, and the 40th opens it.
		objective.gameObject.SendMessage("OnTriggerStay", Touching("Player"));
		Assert.True(objective.camera_dummy.activeSelf && objective.Dumm_Player.activeSelf);
		Assert.False(objective.Player.activeSelf || objective.playercam.activeSelf);
		Play(3.9f);
		Assert.False(stats.Menues[1].activeSelf);
		Play(0.1f);
		Assert.True(stats.Menues[1].activeSelf);
		Assert.False(objective.objectivepicked.activeSelf || stats.HudCanvas.activeSelf || stats.audio_Obj.activeSelf);
		// With level 3 loaded and 2 unlocked, the count is expected to rise to 3.
		Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void IntroPoseCopiesTheLocalPoseToTheWorldPose()
	{
		PositionSetting pose = Level.Make("PoseSetter").AddComponent<PositionSetting>();
		pose.myplayer = Level.Make("Hero");
		pose.Playerpos = Level.Make("Seat");
		pose.Playerpos.transform.parent = Level.Make("Helicopter").transform;
		// The parent is moved after being set and the seat's local pose is set last, so the seat
		// sits at world (51, 2, 3) with local (1, 2, 3).
		pose.Playerpos.transform.parent.position = new Vector3(50, 0, 0);
		pose.Playerpos.transform.localPosition = new Vector3(1, 2, 3);
		pose.Playerpos.transform.localRotation = Quaternion.Euler(0, 90, 0);
		Engine.Frame(0.1f);
		// The hero is expected at the local (1, 2, 3), not the world (51, 2, 3); the helicopter is
		// unturned, so the 90 degree yaw is the same either way.
		Assert.Equal(0, Vector3.Distance(new Vector3(1, 2, 3), pose.myplayer.transform.position));
		Assert.Equal(90, pose.myplayer.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void FireButtonShootsWhileHeldAndStoresTheSensitivity()
	{
		gunshoot gun = Level.Make("FireButton").AddComponent<gunshoot>();
		gun.sensivity_slider = Level.Make("Sensitivity").AddComponent<Slider>();
		// The slider keeps its default range of 0 to 1, so 0.6 is stored unclamped.
		gun.sensivity_slider.value = 0.6f;
		Level.Tagged("Enemy", Vector3.zero);
		Engine.Frame(0.1f);
		gun.Shoot();
		Assert.True(gun.is_shooting);
		gun.Not_Shoot();
		Assert.False(gun.is_shooting);
		gun.SensivitySlider();
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("sensivity"));
	}
}
