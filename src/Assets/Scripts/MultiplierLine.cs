/*
 * Animates a LineRenderer marker: hidden at first, then a pulsing dotted line, then a solid flash
 * that thickens as it fades and resets to hidden. Awake deactivates the object and
 * GameStartedEvent reactivates it, and Update moves between these states through the shared a,
 * alpha and solid fields. In daily mode the marker sits at the angle of the best daily score.
 */
using UnityEngine;

public class MultiplierLine : MonoBehaviour {

	public LineRenderer line;

	float a = (float)(-1.570795f);

	int angleToEnable = 180;


	public Player player;


	private const float start_value = (float)(-1.570795);
	public Material solidLine;
	public Material dottedLine;
	private float alpha;

	private bool solid;

	private bool achievedHighest;
	private float highestAngle;


	/// <summary>
	/// Degrees run clockwise from +Y on a 200-unit circle: 0 gives (0,200) and 90 gives (200,0).
	/// </summary>
	private Vector3 getPosFromAngle(float angle){
		float x = Mathf.Sin(Mathf.Deg2Rad * (float)(angle)) * 200;
		float y = Mathf.Cos(Mathf.Deg2Rad * (float)(angle)) * 200;

		return new Vector3(x,y,0);
	}

	/// <summary>
	/// 50 points make one full turn, so a score of 25 gives 180.
	/// </summary>
	private int getAngleFromScore(int dailyScore){
		return (int)(((dailyScore/50f))*360f);
	}

	// Use this for initialization
	void Start () {

		line.enabled = false;

		angleToEnable = 180;

		if (GameManager.playingDaily && player.getHighestScoreDaily() > 0) {
			highestAngle = (float)getAngleFromScore(player.getHighestScoreDaily() + 1);
			// Example: a best daily score of 24 gives highestAngle 180 and angleToEnable 80.
			angleToEnable = (int)highestAngle - 100; // subtract 100 frames : rotation speed + buffer



		}

		a = start_value;

		solid = false;


		line.startWidth = line.endWidth = 0.2f;
		line.material = dottedLine;
		line.endColor = line.startColor = new Color(1f,1f,1f,0f);

	}

	void Awake() {
		EventManager.Instance.AddListener<GameEventType.CompletedLoopEvent>(OnCompletedLoop);
		EventManager.Instance.AddListener<GameEventType.GameStartedEvent>(OnGameStarted);

		gameObject.SetActive(false);

		a = start_value;
		line.enabled = false;
	}

	void OnGameStarted(GameEventType.GameStartedEvent e) {
		gameObject.SetActive(true);
		line.startWidth = line.endWidth = 0.2f;
	}

	void OnCompletedLoop(GameEventType.CompletedLoopEvent e) {

		if (GameManager.playingDaily) return;
		line.material = solidLine;
		a = start_value;
		alpha = 1.0f;
		solid = true;

		line.enabled = true;

	}

	// Update is called once per frame
	void Update () {

		if (line.enabled) {

			if (GameManager.playingDaily && player.playerAngleTotal >= highestAngle && !achievedHighest) {

				achievedHighest = true;
				line.material = solidLine;
				a = start_value;
				alpha = 1.0f;
				solid = true;
			}

			if (!solid) {

				// a starts at about -π/2, so the pulse begins at its minimum of 0.2 and swings
				// between 0.2 and 0.6.
				alpha = (FastMath.FastTrig.Sin(a) + 2f) * 0.2f;
			}

			if (!solid) {
				a += (0.1f * Time.deltaTime * 60f);
				if (a > 3.14159f) a -= 6.2831f;
			}

			if (solid) {

				// From 1, alpha drops below 0.01 after 44 frames while the width grows toward 1.5.
				alpha *= 0.9f;
				line.endWidth = line.startWidth = (1f - (alpha)) * 1.5f;
				if (alpha < 0.01f) {
					alpha = 0f;
					solid = false;
					line.enabled = false;
					line.material = dottedLine;
					line.endWidth = line.startWidth = 0.2f;
					a = start_value;

					if (GameManager.playingDaily) gameObject.SetActive(false);
				}
			}

			line.endColor = line.startColor = new Color(1f,1f,1f,alpha);


		}

		else {

			bool playerLeap = GameManager.playingDaily;

			// Daily mode compares the cumulative angle with angleToEnable; otherwise the current
			// angle must pass 180.
			if (( !playerLeap && player.playerAngle > 180f) || (playerLeap && player.playerAngleTotal > angleToEnable)){
				line.enabled = true;
				solid = false;
				if (playerLeap) {
					line.SetPosition(1, getPosFromAngle(highestAngle));
				}
				line.material = dottedLine;
				line.endWidth = line.startWidth = 0.2f;
				line.endColor = line.startColor = new Color(1f,1f,1f,0f);

				alpha = 0;
				a = start_value;

			}
		}

	}







}
