/*
 * Shows a text popup that grows and then fades when a high-score or farthest-leap event arrives;
 * usedForLeap decides which of the two events an instance answers. Start hides and shrinks the
 * text, registers both listeners and deactivates the object, and the matching handler reactivates
 * it and restarts the animation that Update runs.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class NewHighScore : MonoBehaviour {

	private TextMeshProUGUI text;

	private bool highScoreReached;

	private float alpha;

	private float scale;

	public bool usedForLeap = false;

	private Player player;

	// Use this for initialization
	void Start () {
		text = gameObject.GetComponent<TextMeshProUGUI>();
		highScoreReached = false;
		text.color = new Color(1,1,1,0);
		transform.localScale = new Vector3 (0, 0, 0);

		EventManager.Instance.AddListener<GameEventType.NewHighScoreReachedEvent> (OnNewHighScoreReached);
		EventManager.Instance.AddListener<GameEventType.BeatFarthestDistance> (OnNewFarthestLeap);
		player = GameObject.Find("Player").GetComponent<Player>();

		gameObject.SetActive(false);

	}

	void OnNewFarthestLeap(GameEventType.BeatFarthestDistance e) {

		if (!usedForLeap) return;

		gameObject.SetActive(true);
		highScoreReached = true;
		alpha = 1;
		scale = 0.5f;
	}

	void OnNewHighScoreReached(GameEventType.NewHighScoreReachedEvent e) {

		if (usedForLeap) return;


		bool playingDaily = GameManager.playingDaily;

		// No popup appears while the relevant best score is still zero.
		if ((!playingDaily && player.getHighestScore() > 0) ||
			(playingDaily && player.getHighestScoreDaily() > 0) ) {
			gameObject.SetActive(true);
			highScoreReached = true;
			alpha = 1;
			scale = 0.5f;
		}
	}

	// Update is called once per frame
	void Update () {
		if (highScoreReached && alpha > 0) {
			// Unscaled time keeps the popup animating when the time scale changes. From 0.5 the
			// scale passes 0.75 after about 46 frames, and alpha then fades out over about 134
			// more.
			scale += 0.0055f * Time.unscaledDeltaTime * 60f;
			if (scale > 0.75f) {
				alpha -= 0.0075f * Time.unscaledDeltaTime * 60f;

				if (alpha <= 0f) {
					gameObject.SetActive(false);
				}
			}
			transform.localScale = new Vector3 (scale, scale, scale);
			text.color = new Color (1, 1, 1, alpha);
		}
	}
}
