// Stand-in for UnityEngine's Sprite and Texture2D (not Unity's code): sizes only, no pixels.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		Rect rect;
		Vector2 pivot;
		float pixelsPerUnit;

		Sprite() { }

		// pivot is normalised (0..1) within rect, as in Unity
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}

		// local bounds in world units; Unity gives sprites a depth of 0.2
		public Bounds bounds
		{
			get
			{
				Vector2 size = new Vector2(rect.width, rect.height) / pixelsPerUnit;
				return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f), new Vector3(size.x, size.y, 0.2f));
			}
		}
	}
}
