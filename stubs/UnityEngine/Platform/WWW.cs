// Stand-in for UnityEngine's WWW and AssetBundle (not Unity's code): reads local paths and file:// URLs at once;
// there is no network, so other URLs end with an error.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public override bool keepWaiting { get { return false; } }

		public WWW(string url)
		{
			this.url = url;
			bytes = new byte[0];
			string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring("file://".Length) : url;
			if (path.Contains("://")) error = "Cannot connect to destination host";
			else if (!File.Exists(path)) error = "Couldn't open file " + path;
			else bytes = File.ReadAllBytes(path);
		}

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// only a downloaded file can hold a bundle
		public AssetBundle assetBundle { get { return error == null ? new AssetBundle { name = Path.GetFileName(url) } : null; } }

		public void Dispose() { bytes = new byte[0]; }
	}

	public class AssetBundle : Object
	{
		public void Unload(bool unloadAllLoadedObjects) { DestroyImmediate(this); }
	}
}
