// Stand-in for UnityEngine's Handheld (not Unity's code): prints what the phone would show.
using System;

namespace UnityEngine
{
	public static class Handheld
	{
		public static void StartActivityIndicator() { Console.WriteLine("[handheld] activity indicator shown"); }

		public static void StopActivityIndicator() { Console.WriteLine("[handheld] activity indicator hidden"); }
	}
}
