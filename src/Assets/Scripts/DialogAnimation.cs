using UnityEngine;

// Scales a dialog in when opened and out when closed, in real time (menus open while the game is paused).
public class DialogAnimation : MonoBehaviour
{
	public static GameObject lastDialogOpened;

	const float DURATION = 0.15f;

	private float targetScale = 1f;
	private bool closing;

	public void Open(bool animate, float scale)
	{
		lastDialogOpened = gameObject;
		targetScale = scale;
		closing = false;
		float s = animate ? 0f : scale;
		transform.localScale = new Vector3(s, s, 1);
		gameObject.SetActive(true);
	}

	// it stays the last dialog opened until it is gone, so that one back press closes only the top one
	public void Close()
	{
		closing = true;
	}

	void Update()
	{
		float s = Mathf.MoveTowards(transform.localScale.x, closing ? 0f : targetScale, targetScale * Time.unscaledDeltaTime / DURATION);
		transform.localScale = new Vector3(s, s, 1);
		if (closing && s <= 0f)
		{
			closing = false;
			if (lastDialogOpened == gameObject)
				lastDialogOpened = null;
			gameObject.SetActive(false);
		}
	}
}
