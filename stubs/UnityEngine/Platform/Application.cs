// Stand-in for UnityEngine's Application, RuntimePlatform and NetworkReachability (not Unity's code):
// a phone build whose data folders the host chooses.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version = "1.0";
		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		// set by Quit: a built player would close here
		public static bool quitRequested;

		public static bool isEditor { get { return false; } }

		// The host sets this to the folder where saves live; PlayerPrefs follows it.
		public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "com.example.game");

		public static void OpenURL(string url) { Console.WriteLine("[app] open url " + url); }

		public static void Quit()
		{
			quitRequested = true;
			Console.WriteLine("[app] quit");
		}
	}
}
