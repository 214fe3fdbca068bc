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

		bool visible;

		public Material sharedMaterial { get { return mat; } set { mat = value; } }

		// After each frame, as Unity renders: OnBecameVisible / OnBecameInvisible when a renderer comes into or
		// leaves the main camera's orthographic view (a disabled or inactive one is out of view, unannounced).
		internal static void SendVisibility()
		{
			Camera cam = Camera.main;
			if (cam == null) return;
			Vector3 c = cam.transform.position;
			float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
			foreach (GameObject go in Engine.Snapshot())
				foreach (Component comp in go.components.ToArray()) {
					if (!(comp is Renderer r)) continue;
					if (!go.activeInHierarchy || !r.enabled) { r.visible = false; continue; }
					Vector3 p = r.transform.position, s = r.transform.lossyScale;
					float e = Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)) * 0.5f;
					bool now = Mathf.Abs(p.x - c.x) <= w + e && Mathf.Abs(p.y - c.y) <= h + e;
					if (now == r.visible) continue;
					r.visible = now;
					foreach (Component mb in go.components.ToArray())
						if (mb is MonoBehaviour b && !b.destroyed) Engine.Send(b, now ? "OnBecameVisible" : "OnBecameInvisible");
				}
		}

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
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		public float startWidth = 1f;
		public float endWidth = 1f;
	}
}
