using UnityEngine;
using Xunit;

// The tests share the stand-in's static scene: one at a time, each on a cleared scene.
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
}
