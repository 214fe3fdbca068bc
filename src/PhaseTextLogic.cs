/*
 * Flashes a localized phase label with the level number each time NewLevelReached fires. The
 * handler reactivates the text and resets its animation; Update grows it while fading it out, then
 * deactivates it.
 */
using UnityEngine;
using TMPro;

public class PhaseTextLogic : MonoBehaviour {

	private TextMeshProUGUI text;
	private bool newLevelReached;
	private float alpha;
	private float scale;
	private float yScale;

	// Use this for initialization
	void Start () {
		text = gameObject.GetComponent<TextMeshProUGUI>();
		newLevelReached = false;
		text.color = new Color(1, 1, 1, 0);
		transform.localScale = new Vector3(0, 0, 0);

		// Subscribed before deactivation, so later level events can bring the text back.
		EventManager.Instance.AddListener<GameEventType.NewLevelReached>(OnNewLevelReached);

		gameObject.SetActive(false);
	}

	void OnNewLevelReached(GameEventType.NewLevelReached e) {
		gameObject.SetActive(true);
		newLevelReached = true;
		alpha = 1;
		scale = .5f;
		yScale = 0;
		text.text = LocalizationManager.Phase + " " + e.levelNumber.ToString();
	}

	// Update is called once per frame
	void Update () {

		if (newLevelReached && alpha > 0) {

			scale += .005f * Time.unscaledDeltaTime* 60;
			yScale += .005f * Time.unscaledDeltaTime * 60;

			// yScale gets the same .005 growth plus an extra .0225 until it catches up, so text
			// starting flat (0 against .5) stretches to match in about 23 frames at 60 fps.
			if (yScale < scale) {
				yScale += .0225f * Time.unscaledDeltaTime * 60;
				if (yScale > scale) {
					yScale = scale;
				}
			}

			// Alpha loses .007 per 60 fps frame, so the label lasts about 143 frames, roughly 2.4
			// seconds.
			alpha -= .007f * Time.unscaledDeltaTime * 60; //increment transparency of the phaseLevel text
			if (alpha <= 0) {
				alpha = 0;
				newLevelReached = false; //set newLevelReached text to false
				gameObject.SetActive(false); //and disable the text
			}

			transform.localScale = new Vector3(scale, yScale, scale);
			text.color = new Color(1,1,1,alpha);
		}

	}
}
