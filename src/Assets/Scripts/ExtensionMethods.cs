using UnityEngine;

public static class ExtensionMethods
{
	// Maps value linearly from [oldMin, oldMax] to [newMin, newMax].
	public static float convertToRange(this float value, float oldMin, float oldMax, float newMin, float newMax)
	{
		return (value - oldMin) * (newMax - newMin) / (oldMax - oldMin) + newMin;
	}

	public static int RoundToNearest(this int value, int nearest)
	{
		return Mathf.RoundToInt(value / (float)nearest) * nearest;
	}

	public static float RoundToNearest(this float value, float nearest)
	{
		return Mathf.Round(value / nearest) * nearest;
	}

	// Opens a dialog: it becomes the last dialog opened and grows to scale (at once when not animated).
	public static void EnableWithAnimation(this GameObject dialog, bool animate = true, float scale = 1f)
	{
		DialogAnimation anim = dialog.GetComponent<DialogAnimation>();
		if (!anim)
			anim = dialog.AddComponent<DialogAnimation>();
		anim.Open(animate, scale);
	}

	// Closes a dialog: it shrinks away, then is deactivated.
	public static void DisableWithAnimation(this GameObject dialog)
	{
		DialogAnimation anim = dialog.GetComponent<DialogAnimation>();
		if (anim && dialog.activeInHierarchy)
			anim.Close();
		else
			dialog.SetActive(false);
	}
}
