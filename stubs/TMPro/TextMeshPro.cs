// Stand-in for TextMeshPro's TMP_Text, TextMeshProUGUI and TextAlignmentOptions (not its code): the text shown, nothing drawn.
using UnityEngine.UI;

namespace TMPro
{
	// values as in TextMeshPro: horizontal flags | vertical flags
	public enum TextAlignmentOptions
	{
		TopLeft = 257,
		Top = 258,
		TopRight = 260,
		Left = 513,
		Center = 514,
		Right = 516,
		BottomLeft = 1025,
		Bottom = 1026,
		BottomRight = 1028
	}

	public class TMP_Text : Graphic
	{
		public string text = "";
		public float fontSize = 36f;
		public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
	}

	public class TextMeshProUGUI : TMP_Text { }
}
