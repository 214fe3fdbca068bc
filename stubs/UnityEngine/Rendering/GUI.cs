// Stand-in for UnityEngine's immediate-mode GUI, GUISkin and GUIStyle (not Unity's code): nothing is drawn, no button is ever pressed.
namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
	}
}
