// Stand-in for UnityEngine's Renderer, SpriteRenderer, MeshRenderer, LineRenderer and TrailRenderer (not Unity's code):
// the state the game sets, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		Material mat;

		public Material sharedMaterial { get { return mat; } set { mat = value; } }

		// Reading material gives this renderer its own copy, as Unity does.
		public Material material
		{
			get
			{
				if (mat != null && mat.owner != this) mat = new Material(mat) { name = mat.name + " (Instance)", owner = this };
				return mat;
			}
			set { mat = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		// sprites draw with Unity's built-in material unless given another
		static readonly Material spritesDefault = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" };

		public Sprite sprite;
		public Color color = Color.white;

		public SpriteRenderer() { sharedMaterial = spritesDefault; }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public float startWidth = 1f;
		public float endWidth = 1f;
		public Color startColor = Color.white;
		public Color endColor = Color.white;
		List<Vector3> positions = new List<Vector3> { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public int positionCount
		{
			get { return positions.Count; }
			set
			{
				while (positions.Count > value) positions.RemoveAt(positions.Count - 1);
				while (positions.Count < value) positions.Add(Vector3.zero);
			}
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		public float startWidth = 1f;
		public float endWidth = 1f;
	}
}
