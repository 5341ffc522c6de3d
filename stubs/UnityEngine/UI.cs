// Stand-in for the Unity engine's UI (see README): no drawing, only the values the scripts set and read.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Slider : Component
	{
		public float minValue = 0, maxValue = 1;
		float current;
		public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
	}
}
