// The start: scenes are not written, so this does the engine's scene part for one level (its objects, and the
// fields the inspector would set), then plays frames on the stand-in engine and prints what the scripts do.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
	public static GameObject Make(string name, bool active = true)
	{
		GameObject made = new GameObject(name);
		made.SetActive(active);
		return made;
	}

	/// <summary>The "GameStats" object, its menus off, the slider from 0 to 100 at 100.</summary>
	public static GamStats Stats()
	{
		// Stored 1-based by the vehicle selection screen, which is not in these files.
		PlayerPrefs.SetInt("Vehicle", 1);
		GameObject holder = Make("GameStats");
		holder.AddComponent<AudioSource>();
		GamStats stats = holder.AddComponent<GamStats>();
		stats.Menues = new[] { Make("PauseMenu", false), Make("LevelComplete", false), Make("GameOver", false) };
		stats.HudCanvas = Make("HUD");
		stats.timer = Make("Timer").AddComponent<Text>();
		stats.RemainingTimeComp = Make("RemainingTimeComp").AddComponent<Text>();
		stats.RemainingTimeOver = Make("RemainingTimeOver").AddComponent<Text>();
		stats.PlayerHP = Make("PlayerHP").AddComponent<Slider>();
		stats.PlayerHP.maxValue = 100;
		stats.PlayerHP.value = 100;
		stats.timeleft = 125.7f;
		stats.PlayerCamera = Make("PlayerCamera");
		stats.Die_Camera = Make("DieCamera", false);
		stats.HeliRobotSelection = new[] { Make("HeliRobot1", false), Make("HeliRobot2", false) };
		stats.playerSelection = new[] { Make("Player1", false), Make("Player2", false) };
		stats.HeliRobot = Make("HeliRobot");
		stats.JumpHeliRobot = Make("JumpHeliRobot", false);
		stats.smoke = Make("Smoke", false);
		stats.Obj_Panels = new[] { Make("MissionBriefing") };
		stats.Level_Asset = new[] { Make("LevelAsset", false) };
		stats.Dummy_zombies = Make("DummyZombies");
		stats.Dummy_wayp = Make("DummyWayPoints");
		stats.audio_Obj = Make("Audio");
		return stats;
	}

	/// <summary>A zombie at the given place, chasing "Player" and looking at its RobotPlayer.</summary>
	public static FollowPointAI Zombie(Vector3 at)
	{
		GameObject zombie = Make("Zombie");
		zombie.transform.position = at;
		zombie.AddComponent<Animator>();
		FollowPointAI ai = zombie.AddComponent<FollowPointAI>();
		ai.Player = Make("Player").transform;
		ai.RobotPlayer = Make("RobotPlayer").transform;
		ai.RobotPlayer.parent = ai.Player;
		ai.shootSound = Make("ZombieSound");
		ai.shootSound.AddComponent<AudioSource>();
		ai.Damage_hp = 100;
		ai.stop = 3;
		ai.range = 30;
		ai.range2 = 60;
		return ai;
	}

	public static GameObject Tagged(string tag, Vector3 at)
	{
		GameObject point = Make(tag);
		point.tag = tag;
		point.transform.position = at;
		return point;
	}
}

static class Program
{
	static int Main()
	{
		Application.loadedLevel = 1;
		Level.Make("Terrain").AddComponent<Terrain>();
		Level.Tagged("WayPoint", new Vector3(0, 0, 20));
		Level.Tagged("WayPoint", new Vector3(15, 0, 20));
		Level.Tagged("WayPoint", new Vector3(15, 0, 5));
		GamStats stats = Level.Stats();
		FollowPointAI zombie = Level.Zombie(new Vector3(5, 0, 10));
		zombie.Player.position = new Vector3(-10, 0, -10);

		Engine.Frame(0.2f);
		stats.BtnAction("ok");
		for (int second = 1; second <= 4; second++)
		{
			for (int frame = 0; frame < 5; frame++)
				Engine.Frame(0.2f);
			Console.WriteLine("{0} s: zombie at {1}, timer {2}", second, zombie.transform.position, stats.timer.text);
		}
		zombie.gameObject.SendMessage("MoveTowardsPlayer");
		for (int frame = 0; frame < 100 && !stats.Menues[2].activeSelf; frame++)
		{
			Engine.Frame(0.2f);
			if (frame % 5 == 4)
				Console.WriteLine("zombie at {0}, animation {1}, player health {2}", zombie.transform.position, zombie.GetComponent<Animator>().state, stats.PlayerHP.value);
		}
		Console.WriteLine("player health {0}; open menu: {1}; timer {2}", stats.PlayerHP.value,
			string.Join(", ", stats.Menues.Where(menu => menu.activeSelf).Select(menu => menu.name)), stats.timer.text);
		return stats.Menues[2].activeSelf ? 0 : 1;
	}
}
