// Stand-in for UnityEngine's CanvasGroup (not Unity's code): the group's settings, nothing drawn.
namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}
