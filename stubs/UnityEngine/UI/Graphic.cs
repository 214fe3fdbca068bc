// Stand-in for UnityEngine.UI's Graphic, Image and Text and UnityEngine.EventSystems' UIBehaviour (not Unity's code):
// what they show, nothing drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;

		// UI objects carry a RectTransform; one made without it gets it here, as [RequireComponent] would.
		public RectTransform rectTransform
		{
			get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}
}
