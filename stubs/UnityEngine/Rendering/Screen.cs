// Stand-in for UnityEngine's Screen (not Unity's code): a phone held in portrait.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}
}
