using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the stand-in's static scene: one at a time, each on a cleared scene. Levels are built with the
// example's Level, as the start builds them.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
	protected EngineTest()
	{
		Engine.Reset();
	}

	/// <summary>Plays the given seconds in frames of a tenth of a second.</summary>
	protected static void Play(float seconds)
	{
		for (int i = 0; i < Mathf.Floor(seconds * 10 + 0.5f); i++)
			Engine.Frame(0.1f);
	}

	/// <summary>What the scripts print while the action runs.</summary>
	protected static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	protected static Terrain Ground()
	{
		return Level.Make("Terrain").AddComponent<Terrain>();
	}

	protected static Collider Touching(string name)
	{
		return Level.Make(name).AddComponent<Collider>();
	}
}
