/*
 * Tests check how the zombie and helicopter walkers patrol waypoints, switch to chasing when sent
 * MoveTowardsPlayer, and drain player health by 10 per hit. Walker builds any walker type with
 * Animation and Animator components and its stop and range2 fields. Chase wires up the player,
 * sound source and damage fields that an attack reads. Positions are checked after whole seconds
 * of play or single 0.1 s frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ZombieTests : EngineTest
{
	static T Walker<T>(Vector3 at, float stop, float range2) where T : MonoBehaviour, new()
	{
		GameObject zombie = Level.Make("Walker");
		zombie.transform.position = at;
		zombie.AddComponent<Animation>();
		zombie.AddComponent<Animator>();
		T ai = zombie.AddComponent<T>();
		// The fields are set through dynamic, so one helper serves every walker type that declares
		// stop and range2.
		dynamic fields = ai;
		fields.stop = stop;
		fields.range2 = range2;
		return ai;
	}

	static void Chase(dynamic ai, Vector3 player)
	{
		ai.Player = Level.Make("Player").transform;
		ai.Player.position = player;
		// The same transform serves as both Player and RobotPlayer.
		ai.RobotPlayer = ai.Player;
		GameObject sound = Level.Make("Sound");
		sound.AddComponent<AudioSource>();
		ai.shootSound = sound;
		ai.Damage_hp = 100f;
	}

	[Fact]
	public void FollowPointAIWalksOnTheGroundThenRunsAtThePlayerAndHurtsItEverySecond()
	{
		GamStats stats = Level.Stats();
		Terrain ground = Ground();
		// The ground sits at y 1 with height 2, and the test asserts that the zombie ends up
		// standing at y 3.
		ground.transform.position = new Vector3(0, 1, 0);
		ground.height = 2;
		Level.Tagged("WayPoint", new Vector3(0, 3, 20));
		FollowPointAI zombie = Level.Zombie(Vector3.zero);
		zombie.Player.position = new Vector3(0, 3, -20.5f);

		Play(1);
		Assert.Equal(3, zombie.transform.position.y);
		Assert.Equal(3, zombie.transform.position.z, 3);
		// This message switches the zombie from patrolling to chasing. After one second it has run
		// from z 3 to z -5 toward the player.
		zombie.gameObject.SendMessage("MoveTowardsPlayer");
		Play(1);
		Assert.Equal(-5, zombie.transform.position.z, 3);
		Assert.Equal("ZombieRun", zombie.GetComponent<Animator>().state);
		Play(2);
		float health = stats.PlayerHP.value;
		Engine.Frame(0.1f);
		// The hit lands on a one-second beat: after 3 s of chasing, one more frame costs 10 HP.
		Assert.Equal(health - 10, stats.PlayerHP.value);
		Assert.Equal("ZombieScream", zombie.GetComponent<Animator>().state);
	}

	[Fact]
	public void FollowPointAIAttacksOnlyBesideThePlayer()
	{
		GamStats stats = Level.Stats();
		Ground();
		Level.Tagged("WayPoint", new Vector3(0, 0, 20));
		FollowPointAI zombie = Level.Zombie(new Vector3(0, 0, 100));
		Engine.Frame(0.1f);
		zombie.gameObject.SendMessage("MoveTowardsPlayer");
		Play(1);
		Assert.Equal(100, stats.PlayerHP.value);
		// No damage is done while the zombie is 100 units away. Moved next to the player, it hits
		// within one frame.
		zombie.transform.position = new Vector3(0, 0, 1);
		Engine.Frame(0.1f);
		Assert.Equal(90, stats.PlayerHP.value);
	}

	[Fact]
	public void PatrolTurnsOnlyBetweenRangeAndRange2WalksWithinRangeAndTakesTheNextPointWithinStop()
	{
		Level.Stats();
		Ground();
		GameObject point = Level.Tagged("WayPoint", new Vector3(40, 0, 0));
		FollowPointAI zombie = Level.Zombie(Vector3.zero);
		Play(1);
		Assert.Equal(0, zombie.transform.position.x);
		// With the waypoint 40 away, the zombie only turns to face it without moving. At 20 away,
		// it walks 3 units in a second.
		Assert.Equal(1, zombie.transform.forward.x, 3);
		point.transform.position = new Vector3(20, 0, 0);
		Play(1);
		Assert.Equal(3, zombie.transform.position.x, 3);

		GameObject next = Level.Tagged("WayPoint", new Vector3(3, 0, 30));
		Level.Tagged("WayPoint", new Vector3(30, 0, 30));
		point.transform.position = new Vector3(4, 0, 0);
		// Start is re-sent until it happens to select point. Its choice evidently varies, since
		// the test loops.
		do zombie.gameObject.SendMessage("Start"); while (zombie.currentPoint != point);
		Engine.Frame(0.1f);
		// Being within stop of the current point makes the zombie move on to next within one
		// frame.
		Assert.Same(next, zombie.currentPoint);
	}

	[Fact]
	public void FollowPointAIModesSwitchTogetherAndApartFromTheDummies()
	{
		Level.Stats();
		Ground();
		Level.Tagged("WayPoint", new Vector3(0, 0, 50));
		Level.Tagged("dummyPOint", new Vector3(0, 0, 50));
		FollowPointAI first = Level.Zombie(Vector3.zero), second = Level.Zombie(new Vector3(5, 0, 0));
		FollowPointAI1dummy dummy = Walker<FollowPointAI1dummy>(Vector3.zero, 3, 100);
		Engine.Frame(0.1f);
		first.gameObject.SendMessage("MoveTowardsPlayer");
		Engine.Frame(0.1f);
		// Telling only the first zombie to chase also sets the second running, while the dummy's
		// animator stays untouched.
		Assert.Equal("ZombieRun", second.GetComponent<Animator>().state);
		Assert.Null(dummy.GetComponent<Animator>().state);
		// The dummy keeps patrolling at speed 8: two 0.1 s frames give 8 × 0.2 = 1.6.
		Assert.Equal(1.6f, dummy.transform.position.z, 3);
	}

	[Fact]
	public void DummyZombiePatrolsItsOwnPointsAtSpeed8AndAttacksWithin20()
	{
		GamStats stats = Level.Stats();
		Ground();
		Level.Tagged("dummyPOint", new Vector3(0, 0, 30));
		FollowPointAI1dummy dummy = Walker<FollowPointAI1dummy>(Vector3.zero, 3, 10);
		Chase(dummy, new Vector3(0, 0, -15));
		Play(1);
		Assert.Equal(8, dummy.transform.position.z, 3);
		dummy.gameObject.SendMessage("MoveTowardsPlayer");
		Engine.Frame(0.1f);
		// From about z 8, the player at -15 is roughly 23 away, so there is no hit. At -10 the
		// player is roughly 18 away, inside 20, so one hit lands.
		Assert.Equal(100, stats.PlayerHP.value);
		dummy.Player.position = new Vector3(0, 0, -10);
		Engine.Frame(0.1f);
		Assert.Equal(90, stats.PlayerHP.value);
		Assert.Equal("ZombieScream", dummy.GetComponent<Animator>().state);
	}

	[Fact]
	public void IdleAIKeepsPatrollingLapAfterLap()
	{
		Ground();
		IdleAI zombie = Walker<IdleAI>(Vector3.zero, 1, 100);
		GameObject[] points = { Level.Make("A"), Level.Make("B"), Level.Make("C") };
		points[0].transform.position = new Vector3(0, 0, 10);
		points[1].transform.position = new Vector3(10, 0, 10);
		points[2].transform.position = new Vector3(10, 0, 0);
		zombie.Points = points;
		List<string> visited = new List<string>();
		// Records each change of currentPoint over 30 seconds. The visits must cycle A, B, C and
		// wrap at least twice.
		for (int frame = 0; frame < 300; frame++)
		{
			Engine.Frame(0.1f);
			if (visited.Count == 0 || visited[visited.Count - 1] != zombie.currentPoint.name)
				visited.Add(zombie.currentPoint.name);
		}
		Assert.True(visited.Count > 6);
		for (int lap = 0; lap < visited.Count; lap++)
			Assert.Equal(points[lap % 3].name, visited[lap]);
	}

	[Fact]
	public void IdleAIShamblesAtThePlayerThenAttacksWithin20()
	{
		GamStats stats = Level.Stats();
		Ground();
		IdleAI zombie = Walker<IdleAI>(Vector3.zero, 3, 10);
		zombie.Points = new[] { Level.Make("A") };
		Chase(zombie, new Vector3(0, 0, 10));
		Engine.Frame(0.1f);
		zombie.gameObject.SendMessage("MoveTowardsPlayer");
		Engine.Frame(0.1f);
		Assert.True(zombie.GetComponent<Animation>().IsPlaying("shamble"));
		// Shambling covers 0.8 in one 0.1 s frame.
		Assert.Equal(0.8f, zombie.transform.position.z, 3);
		zombie.Player.position = new Vector3(0, 0, 21);
		// At 21 away the player is just outside the attack range of 20.
		Engine.Frame(0.1f);
		Assert.Equal(100, stats.PlayerHP.value);
		zombie.Player.position = new Vector3(0, 0, 2);
		Engine.Frame(0.1f);
		Assert.True(zombie.GetComponent<Animation>().IsPlaying("attack2"));
		Assert.Equal(90, stats.PlayerHP.value);
	}

	[Fact]
	public void HeliWayFliesItsPointsInOrderHoldsAtTheLastThenChasesThePlayer()
	{
		HeliWay heli = Walker<HeliWay>(Vector3.zero, 1, 100);
		heli.Points = new[] { Level.Make("A"), Level.Make("B"), Level.Make("C") };
		heli.Points[0].transform.position = new Vector3(0, 10, 10);
		heli.Points[1].transform.position = new Vector3(10, 10, 10);
		heli.Points[2].transform.position = new Vector3(20, 10, 10);
		heli.PlayerDirection = Level.Make("PlayerDirection");
		heli.Player = Level.Make("Player").transform;
		heli.Player.position = new Vector3(10, 10, 40);
		Play(6);
		// After 6 s the helicopter has moved on to the second point. After 20 more, it holds
		// within 1 unit of the last point rather than looping.
		Assert.Same(heli.Points[1], heli.currentPoint);
		Play(20);
		Assert.True(Vector3.Distance(heli.transform.position, heli.Points[2].transform.position) <= 1);
		heli.gameObject.SendMessage("MoveTowardsPlayer");
		Play(1);
		Assert.True(heli.GetComponent<Animation>().IsPlaying("run"));
		// The chase starts about 31.6 from the player (√(10² + 30²)) and must be 28 away after one
		// second, to the nearest unit.
		Assert.Equal(28, Vector3.Distance(heli.transform.position, heli.Player.position), 0);
	}
}
