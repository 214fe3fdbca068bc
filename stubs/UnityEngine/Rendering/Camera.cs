// Stand-in for UnityEngine's Camera (not Unity's code): the view's settings, nothing drawn.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

		// the camera on the object tagged MainCamera (or named "Main Camera")
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera") ?? GameObject.Find("Main Camera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}
	}
}
