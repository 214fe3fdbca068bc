// Stand-in for UnityEngine's LayerMask (not Unity's code): Unity's built-in layers and the game's user layer.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "ObstacleLayer" };

		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
		}
	}
}
