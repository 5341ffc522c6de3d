// Stand-in for the Unity engine's devices and services (see README): the host sets what a device would report;
// nothing is drawn, heard, stored on disk or opened.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class Terrain : Component
	{
		public static Terrain activeTerrain;
		/// <summary>Host: the ground's flat height above the terrain's own origin.</summary>
		public float height;
		public Terrain() { activeTerrain = this; }
		/// <summary>
		/// Gives the host's fixed height wherever it is asked, unlike Unity, which samples the
		/// terrain's heightmap at the given point.
		/// </summary>
		public float SampleHeight(Vector3 worldPosition) { return height; }
	}

	public class Animator : Component
	{
		public string state;
		public void Play(string stateName) { state = stateName; }
	}

	public enum PlayMode { StopAll }

	public class Animation : Component
	{
		string playing;
		public void Play(string animation) { playing = animation; }
		public void Play(string animation, PlayMode mode) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public List<AudioClip> oneShots = new List<AudioClip>();
		/// <summary>
		/// Always false in this stub, unlike Unity, where it is true while a clip plays.
		/// </summary>
		public bool isPlaying { get { return false; } }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { return prefs.TryGetValue(key, out object value) ? (int)value : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static float GetFloat(string key) { return prefs.TryGetValue(key, out object value) ? (float)value : 0; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Console.WriteLine("Application.LoadLevel(" + index + "): no scene files here, level " + index + " is now the loaded one");
		}

		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: opens nothing here: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
